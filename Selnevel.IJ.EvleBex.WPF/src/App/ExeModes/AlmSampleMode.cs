/*
 * Produces an ALM sample for analysis and then shuts the application down. Run needs the debug
 * DLL, attaches to the parent console for its messages, and checks that every release ALM tag key
 * also exists in the debug dictionary. On a miss it prints each missing tag and stops without
 * sending. Only after the check passes does it initialize ALM with the debug dictionary and run
 * MakeAlmSample.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Selnevel.IJ.EvleBex.WPF.App.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel.ALM;
using Selnevel.IJ.EvleBex.WPF.Debug.ALM;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.EvleBex.WPF.App.ExeModes
{
    /// <summary>
    /// ALM解析用サンプル出力モード.
    /// </summary>
    internal class AlmSampleMode : EvleBexExeModeBase
    {
        /// <summary>
        /// Used only in the final console message; nothing here passes this folder to the ALM
        /// layer.
        /// </summary>
        private const string AlmOutputPath = (@"C:\ProgramData\SelnevelIJPLM\");
        private const string AlmLibPath = (@"C:\Program Files (x86)\Selnevel\IJPLM\IJPLML64.DLL");

        /// <summary>
        /// ALM 用の Sample を出力します。
        /// </summary>
        /// <param name="exeParamList">
        /// <para>コマンドラインパラメータのジェネリック型 List</para>
        /// <para>Parameter executable Parameter list</para>
        /// </param>
        protected override void Run(List<EvleBexExeParam> exeParamList)
        {
            #region デバッグ及びリリースの ALM 用 Dictionary の Key が一致することを確認

            ShutdownIfDebugDllNotFound();
            // -1 attaches to the parent process's console, as with the Win32 AttachConsole call,
            // so Console.WriteLine output shows in the launching command prompt.
            NativeMethods.AttachConsole(-1);
            Console.WriteLine("Making ALM Sample...");

            if (!VerifyAlmDictionary(EvleBexAlmTags.AlmTagActionDictionary, DebugEvleBexAlmTags.AlmTagActionDictionary, out List<string> errorTags))
            {
                foreach (string errorTag in errorTags)
                {
                    Console.WriteLine("ALM Tag error: " + errorTag);
                }

                Console.WriteLine("Making ALM Sample is failed.");
                Application.Current.Shutdown();
                return;
            }

            #endregion

            // The debug dictionary is passed here because the check above has shown that it covers
            // every release key.
            InitializeALM(exeParamList, DebugEvleBexAlmTags.AlmTagActionDictionary);
            MakeAlmSample();
            Console.WriteLine($"ALM Sample Output: {AlmOutputPath}");

            Application.Current.Shutdown();
        }

        /// <summary>
        /// ALM REセンドメソッドを呼ぶ
        /// </summary>
        private static void MakeAlmSample()
        {
            // Consent and library path are set before CollectAndSendAlm, so collection runs as if
            // the user had agreed.
            CrossModelHandler.SetIsAgreeSendALM(true);
            CrossModelHandler.SetAlmLibPath(AlmLibPath);
            CrossModelHandler.CollectAndSendAlm();
        }

        /// <summary>
        /// Debugリリース双方のDictionaryのタグの一致を確認
        /// </summary>
        /// <param name="releaseDictionary">リリースをもたらすDictionary</param>
        /// <param name="debugDictionary">デバッグをもたらすDictionary</param>
        /// <returns>成功結果</returns>
        private static bool VerifyAlmDictionary(IReadOnlyDictionary<string, Func<string>> releaseDictionary,
            IReadOnlyDictionary<string, Func<string>> debugDictionary, out List<string> errorTags)
        {
            errorTags = new List<string>();

            // A null dictionary fails with an empty errorTags, so the caller prints only the
            // failure line.
            if (releaseDictionary == null || debugDictionary == null)
            {
                return false;
            }

            // Only one direction is checked, and extra debug keys are not reported; for example,
            // release {A,B} and debug {A,C} give errorTags [B].
            foreach (KeyValuePair<string, Func<string>> releaseKeyValue in releaseDictionary)
            {
                if (!debugDictionary.ContainsKey(releaseKeyValue.Key))
                {
                    errorTags.Add(releaseKeyValue.Key);
                }
            }

            if (errorTags?.Count > 0)
            {
                return false;
            }

            return true;
        }
    }
}
