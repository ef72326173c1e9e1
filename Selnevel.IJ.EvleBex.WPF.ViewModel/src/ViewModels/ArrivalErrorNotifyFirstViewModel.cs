/*
 * A screen view model that passes its arguments to the base error-notify screen, wires the next
 * button to go on with the setup flow, and copies the current support code into a bindable
 * usage-info property.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// 終了時エラー通知画面
    /// </summary>
    public class ArrivalErrorNotifyFirstViewModel : ArrivalErrorNotifyViewModelBase
    {
        public ArrivalErrorNotifyFirstViewModel(object[] objectArgs) : base(objectArgs)
        {
            this.NextButtonCommand = RegisterCommand(() =>
            {
                // セットアップを続行する
                this.GoToNext();
            }, nameof(this.NextButtonCommand), ViewCommandType.Type2);
            
            // The property initializer has already run when this body runs, so FirstSupportCode is
            // set here. CurrentSupportCode is read just once, and later changes to it are not
            // mirrored.
            this.FirstSupportCode?.UpdateByValue(this.CurrentSupportCode);
        }

        public IUsageInfo FirstSupportCode { get; } = new UsageInfo(nameof(FirstSupportCode));


        /// <summary>
        /// サポートへ送信チェックBOX
        /// </summary>
        public bool IsCheckBoxVisible { get; }
    }
}
