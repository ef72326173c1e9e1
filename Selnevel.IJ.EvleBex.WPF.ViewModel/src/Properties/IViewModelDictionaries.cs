using System.Collections.Generic;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// ViewModel用　辞書
    /// </summary>
    public interface IViewModelDictionaries
    {
        /// <summary>
        /// 全画面ID辞書
        /// </summary>
        IReadOnlyDictionary<string, string> AllScreenIdDictionary { get; }

    }
}
