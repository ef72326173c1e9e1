/*
 * Splits the raw command line into a start mode taken from the first argument and a list of
 * validated parameters taken from the rest. Invalid parameters are dropped silently, and for a
 * repeated name only its first occurrence is kept.
 */
namespace Selnevel.IJ.EvleBex.WPF.View
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Selnevel.IJ.EvleBex.WPF.View.Properties;

    /// <summary>
    /// 実行パラメータを管理する
    /// </summary>
    internal class ArgsHandler
    {
        /// <summary>
        /// 一つ目の引数とそれ以降の引数を分離
        /// </summary>
        /// <param name="args">Startupイベントから渡ってきた実行パラメータ</param>
        /// <param name="firstArg">変更後の一つ目の引数</param>
        /// <param name="argsAfterSecond">変更後のそれ以降の引数</param>
        internal static void SeparateArgs(string[] args, out string firstArg, out string[] argsAfterSecond)
        {
            // No arguments gives a null mode, which GetExeMode maps to Empty.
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
        /// 第1実行パラメータからExeMode列挙型を取得する
        /// </summary>
        /// <param name="arg">実行パラメータ1つ目の文字列</param>
        /// <returns>対応するExeMode列挙型</returns>
        internal static ExeMode GetExeMode(string arg)
        {
            if (arg == null || string.IsNullOrWhiteSpace(arg))
            {
                return ExeMode.Empty;
            }

            ExeMode exeMode;
            // A non-blank string that is not in the mode table gives Unknown, which ExeModeRunner
            // handles the same way as Empty, by shutting down.
            if (AppDictionaries.ExeModeDictionary.TryGetValue(arg, out exeMode))
            {
                return exeMode;
            }

            return ExeMode.Unknown;
        }

        /// <summary>
        /// 第2実行パラメータ以降からExeParamを取得する
        /// </summary>
        /// <param name="args">第2実行パラメータ以降</param>
        /// <returns>ExeParam列挙型</returns>
        internal static IEnumerable<ExeParam> GetParams(string[] args)
        {
            var exeParamList = new List<ExeParam>();

            if (args == null || (args != null && args.Length == 0))
            {
                return exeParamList;
            }

            foreach (var arg in args)
            {
                var exeParam = ExeParam.CreateInstance(arg);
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
