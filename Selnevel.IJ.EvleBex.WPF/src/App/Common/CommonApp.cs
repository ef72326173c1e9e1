/*
 * Splits the raw command line into a start mode taken from the first argument and a list of
 * validated parameters taken from the rest, and runs the class registered for that mode. Invalid
 * parameters are dropped silently, and for a repeated name only its first occurrence is kept. A
 * blank or unlisted first argument shuts the application down; a mode listed without a class is
 * not supported. RebootPC restarts Windows once the application has closed.
 */
namespace Selnevel.IJ.Common.App
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Selnevel.IJ.Common.App.Launch;

    /// <summary>
    /// 実行パラメータを管理し、起動モードを実行する
    /// </summary>
    /// <typeparam name="TMode">起動モードの列挙型</typeparam>
    /// <typeparam name="TParam">実行パラメータ名の列挙型</typeparam>
    public class CommonApp<TMode, TParam>
    {
        private readonly IReadOnlyDictionary<string, TMode> exeModeDictionary;
        private readonly IReadOnlyDictionary<TMode, Type> exeModeTypeDictionary;
        private readonly IReadOnlyDictionary<string, TParam> exeParamDictionary;
        private readonly IReadOnlyDictionary<TParam, Predicate<string>> exeParamNameValueConditionDictionary;

        public CommonApp(
            IReadOnlyDictionary<string, TMode> exeModeDictionary,
            IReadOnlyDictionary<TMode, Type> exeModeTypeDictionary,
            IReadOnlyDictionary<string, TParam> exeParamDictionary,
            IReadOnlyDictionary<TParam, Predicate<string>> exeParamNameValueConditionDictionary)
        {
            this.exeModeDictionary = exeModeDictionary;
            this.exeModeTypeDictionary = exeModeTypeDictionary;
            this.exeParamDictionary = exeParamDictionary;
            this.exeParamNameValueConditionDictionary = exeParamNameValueConditionDictionary;
        }

        /// <summary>
        /// 実行パラメータから起動モードを決めて実行する
        /// </summary>
        /// <param name="args">Startupイベントから渡ってきた実行パラメータ</param>
        public void Run(string[] args)
        {
            string exeModeStr;
            string[] argsAfterSecondArg;
            SeparateArgs(args, out exeModeStr, out argsAfterSecondArg);

            var exeMode = this.CreateExeMode(exeModeStr);
            // A blank or unlisted mode has nothing to run, so the application ends, as the older
            // runner did for Empty and Unknown.
            if (exeMode == null)
            {
                Application.Current.Shutdown();
                return;
            }

            exeMode.Run(this.GetParams(argsAfterSecondArg));
        }

        /// <summary>
        /// PCを再起動する
        /// </summary>
        public void RebootPC()
        {
            IntPtr hToken;
            // The shutdown privilege is enabled on this process's own token before the reboot is
            // requested, and the token handle is closed at the end.
            NativeMethods.OpenProcessToken(NativeMethods.GetCurrentProcess(), 0x28, out hToken);

            NativeMethods.TOKEN_PRIVILEGES tokenPrivileges = default(NativeMethods.TOKEN_PRIVILEGES);
            tokenPrivileges.Attributes = 2;
            tokenPrivileges.PrivilegeCount = 1;
            NativeMethods.LookupPrivilegeValue(null, "SeShutdownPrivilege", out tokenPrivileges.Luid);

            NativeMethods.AdjustTokenPrivileges(hToken, false, ref tokenPrivileges, 0, IntPtr.Zero, IntPtr.Zero);
            NativeMethods.ExitWindowsEx(NativeMethods.ExitWindows.EWX_REBOOT, 0);

            NativeMethods.CloseHandle(hToken);
        }

        /// <summary>
        /// 一つ目の引数とそれ以降の引数を分離
        /// </summary>
        /// <param name="args">Startupイベントから渡ってきた実行パラメータ</param>
        /// <param name="firstArg">変更後の一つ目の引数</param>
        /// <param name="argsAfterSecond">変更後のそれ以降の引数</param>
        internal static void SeparateArgs(string[] args, out string firstArg, out string[] argsAfterSecond)
        {
            // No arguments gives a null mode, which CreateExeMode treats as no mode.
            firstArg = (args == null || args.Length == 0) ? null : args?[0];

            if (args != null && args.Length > 1)
            {
                // Copies everything after the first argument, so three arguments give a rest array
                // holding elements 1 and 2. With a single argument the rest is null, which
                // GetParams treats like an empty array.
                argsAfterSecond = new ArraySegment<string>(args, 1, args.Length - 1).ToArray();
                return;
            }
            else
            {
                argsAfterSecond = null;
            }
        }

        /// <summary>
        /// 第1実行パラメータから起動モードのインスタンスを生成する
        /// </summary>
        /// <param name="arg">実行パラメータ1つ目の文字列</param>
        /// <returns>起動モード。空白又は未登録の場合null</returns>
        internal IExeMode<TMode, TParam> CreateExeMode(string arg)
        {
            if (arg == null || string.IsNullOrWhiteSpace(arg))
            {
                return null;
            }

            TMode exeMode;
            Type exeModeType;
            // The mode string is matched exactly, so "/l" is not "/L".
            if (!this.exeModeDictionary.TryGetValue(arg, out exeMode)
                || !this.exeModeTypeDictionary.TryGetValue(exeMode, out exeModeType))
            {
                return null;
            }

            // A mode listed with no class (OnlineAuto) is known but not supported.
            if (exeModeType == null)
            {
                throw new NotSupportedException(arg);
            }

            return (IExeMode<TMode, TParam>)Activator.CreateInstance(exeModeType);
        }

        /// <summary>
        /// 第2実行パラメータ以降からExeParamを取得する
        /// </summary>
        /// <param name="args">第2実行パラメータ以降</param>
        /// <returns>ExeParam列挙型</returns>
        internal IEnumerable<ExeParam<TMode, TParam>> GetParams(string[] args)
        {
            var exeParamList = new List<ExeParam<TMode, TParam>>();

            if (args == null || (args != null && args.Length == 0))
            {
                return exeParamList;
            }

            foreach (var arg in args)
            {
                var exeParam = ExeParam<TMode, TParam>.CreateInstance(arg, this.exeModeDictionary, this.exeParamDictionary, this.exeParamNameValueConditionDictionary);
                if (exeParam != null)
                {
                    exeParamList.Add(exeParam);
                }
            }

            // Distinct compares with ExeParam.Equals, which looks only at the name, so the first
            // value given for a name wins; the result is evaluated lazily over the list.
            return exeParamList.Distinct();
        }
    }
}
