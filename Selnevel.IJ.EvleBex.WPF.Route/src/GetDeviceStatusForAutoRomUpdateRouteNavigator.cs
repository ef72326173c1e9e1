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
                var isSupportAutoRomUpdate = (processResult?[0] as bool?).GetValueOrDefault();
                var isNeedAutoRomUpdate = (processResult?[1] as bool?).GetValueOrDefault();
                var isShowHeadAlignmentGuide = (processResult?[2] as bool?).GetValueOrDefault();
                // The slots are support, need and head alignment, in that order. A supported
                // update that still needs setting leads to the not-set screen; otherwise the head
                // alignment flag decides. For example, results {true, false, true} give the head
                // alignment guide.
                if (isSupportAutoRomUpdate && isNeedAutoRomUpdate)
                {
                    // まず第一優先で有効無効を設定できなかったら遷移する検査ビュー
                    return ViewModelNameTypes.AutoRomUpdateNotSetViewModel;
                }
                else if (isShowHeadAlignmentGuide)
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
