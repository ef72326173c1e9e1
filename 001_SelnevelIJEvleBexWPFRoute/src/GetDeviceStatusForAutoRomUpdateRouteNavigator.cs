using System.Collections.Generic;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;

namespace Selnevel.IJ.EvleBex.WPF.Route
{
    /// <summary>
    /// 本体設定可視化(ROM自動更新)ビューからの遷移
    /// </summary>
    public class GetDeviceStatusForAutoRomUpdateRouteNavigator : RouteNavigatorBase
    {
        /// <inheritdoc/>
        public override string GetNextViewModelName()
        {
            if (ActivityHistory.LastCommandAsClone.CommandName == ViewModelCommandNameTypes.AutoNavigateCommand)
            {
                // Missing slots or non-bool slots default to false through GetValueOrDefault.
                var processResult = ActivityHistory.LastProcessAsClone?.ProcessResult as object[];
                var hasNotSetPaperFeedAdjustment = (processResult?[0] as bool?).GetValueOrDefault();
                var hasNotSetBorderlessPrinting = (processResult?[1] as bool?).GetValueOrDefault();
                var hasDontInstallEISR = (processResult?[2] as bool?).GetValueOrDefault();
                // Both unset flags are needed for the not-set screen; one alone goes on to the
                // EISR checks. For example, results {true, false, true} give the head alignment
                // guide.
                if (hasNotSetPaperFeedAdjustment && hasNotSetBorderlessPrinting)
                {
                    // まず第一優先で有効無効を設定できなかったら遷移する検査ビュー
                    return ViewModelNameTypes.AutoRomUpdateNotSetViewModel;
                }
                else if (hasDontInstallEISR)
                {
                    // スキャンモードインストールスキップ遷移はヘッド位置調整ビューに遷移する
                    return ViewModelNameTypes.HeadAlignmentGuideViewModel;
                }
                else
                {
                    // アプリインストール選択ビューに遷移する
                    return ViewModelNameTypes.InstallEISRDecisionViewModel;
                }
            }
            return null;
        }
    }
}
