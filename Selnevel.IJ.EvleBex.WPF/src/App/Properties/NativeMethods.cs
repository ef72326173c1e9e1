/*
 * Declares the Win32 AttachConsole call that is used to print to a parent console.
 */
using System.Runtime.InteropServices;

namespace Selnevel.IJ.EvleBex.WPF.App.Properties
{
    /// <summary>
    /// WinAPI構造体と定数を定義したクラスです。
    /// </summary>
    static class NativeMethods
    {
        [DllImport("Kernel32.dll")]
        internal static extern bool AttachConsole(int processId);
    }
}
