/*
 * A start mode that CommonApp creates for the first command-line argument and runs with the
 * parameters that passed their checks.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Common.App.Launch
{
    /// <summary>
    /// 起動モード
    /// </summary>
    /// <typeparam name="TMode">起動モードの列挙型</typeparam>
    /// <typeparam name="TParam">実行パラメータ名の列挙型</typeparam>
    public interface IExeMode<TMode, TParam>
    {
        /// <summary>
        /// 起動モードを実行する
        /// </summary>
        /// <param name="exeParams">実行パラメータ</param>
        void Run(IEnumerable<ExeParam<TMode, TParam>> exeParams);
    }
}
