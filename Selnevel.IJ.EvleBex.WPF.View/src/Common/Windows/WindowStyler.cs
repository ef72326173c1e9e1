/*
 * Adjusts a WPF window through its native handle. It clears style bits to stop resizing or hide
 * caption buttons, and greys the close item in the system menu. It also hooks the message loop to
 * swallow Alt+F4 and close commands, and reports DPI and screen size. Handle-based calls need the
 * native window to exist, since WindowInteropHelper returns IntPtr.Zero before that. The
 * close-button state is one static flag shared by every window.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Selnevel.IJ.Common.Utility;
using SD = System.Drawing;
using SF = System.Windows.Forms;
using System.Globalization;

namespace Selnevel.IJ.Common.View.Windows
{
    /// <summary>
    /// ウィンドウのスタイル制御を行うクラス
    /// </summary>
    public class WindowStyler
    {
        /// <summary>
        /// A single static delegate, so RemoveHook receives the same instance that AddHook
        /// registered.
        /// </summary>
        private static readonly HwndSourceHook DisableKeyInputEvent = new HwndSourceHook(WndProc); // Alt+F4入力無効化処理

        /// <summary>
        /// Starts as true, matching a new window whose close item is enabled, so an enable request
        /// before any disable returns at once. It records the
        /// last request for all windows together, not per window.
        /// </summary>
        private static bool isCurrentExitEnable = true;

        /// <summary>
        /// The style values are separate bits, so adding them gives the same mask as OR-ing them.
        /// </summary>
        private static int MaximizableWindowStyle { get; } = 0x00010000; // MaximizableWindowStyle

        private static int MinimizableWindowStyle { get; } = 0x00020000; // MinimizableWindowStyle

        private static int ScalableWindowStyle { get; } = 0x00040000; // ScalableWindowStyle

        private static int WindowStyle { get; } = -16; // GWL_STYLE

        private static uint ExitOperation { get; } = 0xF060; // Exit操作コマンド

        private static uint SystemKey { get; } = 0x0104; // Key Command

        private static uint F4Key { get; } = 0x0073; // Key Alt + F4

        private static uint SystemCommand { get; } = 0x0112; // System Command

        private static uint StatusToEnable { get; } = 0x0000; // Enable Status

        private static uint StatusToDisable { get; } = 0x0001; // Disable Status

        private static int LogPixelsX { get; } = 88; // LOGPIXEL定数

        /// <summary>
        /// ウィンドウのサイズ可変制御
        /// </summary>
        public static void DisableScaling(Window window)
        {
            DisableSelectedWindowStyle(window, ScalableWindowStyle);
        }

        /// <summary>
        /// ウィンドウの最大化・最小化ボタンの非表示化
        /// </summary>
        public static void HideCaptionButton(Window window)
        {
            // 0x00010000 + 0x00020000 = 0x00030000, which covers both caption-button bits in one
            // mask.
            var style = MaximizableWindowStyle + MinimizableWindowStyle;
            DisableSelectedWindowStyle(window, style);
        }

        /// <summary>
        /// ウィンドウの閉じるボタン・ヘッダー部常駐ボタンを押下可能状態に変更する
        /// </summary>
        internal static void EnableExitOperation(Window window)
        {
            ChangeStatusOfExitOperation(window, isToEnable: true);
        }

        /// <summary>
        /// ウィンドウの閉じるボタン・ヘッダー部常駐ボタンを押下不可能状態に変更する
        /// </summary>
        internal static void DisableExitOperation(Window window)
        {
            ChangeStatusOfExitOperation(window, isToEnable: false);
        }

        ///　生成されたwindowのHandleを取得する (AppModelのWindow Handleパラメータ用)
        public static IntPtr GetWindowHandle(Window window)
        {
            // Returns IntPtr.Zero if the window's native window has not been created yet.
            return new WindowInteropHelper(window).Handle;
        }

        /// <summary>
        /// ウィンドウのDPIを文字列化して出力する
        /// </summary>
        public static string GetWindowDPI(Window window)
        {
            IntPtr hWnd = new WindowInteropHelper(window).Handle;
            SD.Graphics g = SD.Graphics.FromHwnd(hWnd);
            IntPtr hdc = g.GetHdc();
            // Reads the device-context value for the LOGPIXEL index and returns it as invariant
            // text, so 120 becomes "120".
            int dpi = NativeMethods.GetDeviceCaps(hdc, LogPixelsX);
            g.ReleaseHdc(hdc);
            g.Dispose();
            var dpiStr = dpi.ToString(CultureInfo.InvariantCulture);

            LoggerFactory.GetLogger().TraceLog("Obtained DPI is [" + dpiStr + "]");
            return dpiStr;
        }

        /// <summary>
        /// スクリーンサイズを取得する
        /// </summary>
        public static string GetScreenSize(Window window)
        {
            // Screen.FromRectangle picks the display with the largest overlap with the window's
            // bounds, or the nearest display when none overlaps. The result reads like
            // "1920x1080".
            var screen = SF.Screen
                .FromRectangle(new SD.Rectangle((int)window.Left, (int)window.Top,
                                                (int)window.Width, (int)window.Height));

            return $"{screen.Bounds.Width}x{screen.Bounds.Height}";
        }

        private static IntPtr GetWindowLongPtr(in IntPtr hWnd, in int nIndex)
        {
            // Chooses the 64-bit or 32-bit native entry point by process bitness. The 32-bit
            // result is widened into an IntPtr.
            if (Environment.Is64BitProcess)
            {
                return NativeMethods.GetWindowLongPtr64(hWnd, nIndex);
            }

            return new IntPtr(NativeMethods.GetWindowLongPtr32(hWnd, nIndex));
        }

        private static IntPtr SetWindowLongPtr(in IntPtr hWnd, in int nIndex, in IntPtr dwNewLong)
        {
            if (Environment.Is64BitProcess)
            {
                return NativeMethods.SetWindowLongPtr64(hWnd, nIndex, dwNewLong);
            }

            // In a 32-bit process, IntPtr is 32 bits wide, so ToInt32 keeps every bit.
            return new IntPtr(NativeMethods.SetWindowLongPtr32(hWnd, nIndex, dwNewLong.ToInt32()));
        }

        private static void DisableSelectedWindowStyle(in Window window, in int value)
        {
            var hWnd = new WindowInteropHelper(window).Handle;
            var windowStyle = GetWindowLongPtr(hWnd, WindowStyle);

            if (Environment.Is64BitProcess)
            {
                // Clears only the requested bits, leaving other style bits intact: 0x00070000 &
                // ~0x00030000 = 0x00040000.
                windowStyle = new IntPtr(windowStyle.ToInt64() & ~value);
            }
            else
            {
                windowStyle = new IntPtr(windowStyle.ToInt32() & ~value);
            }

            SetWindowLongPtr(hWnd, WindowStyle, windowStyle);
        }

        private static void ChangeStatusOfExitOperation(in Window window, in bool isToEnable)
        {
            // 表示の状態がwindow側の状態と同じ場合
            if (isCurrentExitEnable == isToEnable)
            {
                return;
            }

            var hWnd = new WindowInteropHelper(window).Handle;
            var menu = NativeMethods.GetSystemMenu(hWnd, false);

            // The menu item and the message hook always change together, and the shared flag is
            // updated only after both.
            if (isToEnable)
            {
                NativeMethods.EnableMenuItem(menu, ExitOperation, StatusToEnable);
                HwndSource.FromHwnd(hWnd).RemoveHook(DisableKeyInputEvent);
            }
            else
            {
                NativeMethods.EnableMenuItem(menu, ExitOperation, StatusToDisable);
                HwndSource.FromHwnd(hWnd).AddHook(DisableKeyInputEvent);
            }

            isCurrentExitEnable = isToEnable;
        }

        private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Marks two messages as handled so the window does not act on them: the system-key
            // message carrying F4 and the system command carrying the close code. All other
            // messages pass through.
            if (Environment.Is64BitProcess)
            {
                if ((msg == SystemKey && wParam.ToInt64() == F4Key)
                    || (msg == SystemCommand && wParam.ToInt64() == ExitOperation))
                {
                    handled = true;
                }
            }
            else
            {
                if ((msg == SystemKey && wParam.ToInt32() == F4Key)
                    || (msg == SystemCommand && wParam.ToInt32() == ExitOperation))
                {
                    handled = true;
                }
            }

            return System.IntPtr.Zero;
        }
    }
}
