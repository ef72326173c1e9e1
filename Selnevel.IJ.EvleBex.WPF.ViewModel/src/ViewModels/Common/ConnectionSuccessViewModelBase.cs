/*
 * Keeps the connection-success screen visible for a minimum time and then moves on by itself. The
 * constructor records when the instance was created. After the base navigation finishes,
 * OnNavigatedAsync blocks for whatever part of ViewModelSettings.WaitTimeForConnectionSuccess has
 * not yet passed, then runs AutoNavigateCommand.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Common.Utility;
using static Selnevel.IJ.Common.ViewModel.Properties.ViewProcessResult;
using static Selnevel.IJ.EvleBex.WPF.ViewModel.Properties.PopupType;
using Selnevel.IJ.Common.ViewModel.Properties;
using static Selnevel.IJ.EvleBex.WPF.ViewModel.Properties.MessageBoxType;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels.Common
{
    /// <summary>
    /// プリンタとの接続に成功したときのViewModelBase
    /// </summary>
    public abstract class ConnectionSuccessViewModelBase : EvleBexViewModelBase
    {
        /// <summary>
        /// ウィザード開始時の時刻
        /// </summary>
        private readonly DateTime startTime;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionSuccessViewModelBase"/> class.
        /// </summary>
        /// <param name="objectArgs">コンストラクタ引数</param>
        public ConnectionSuccessViewModelBase(object[] objectArgs)
            : base(objectArgs, skipBackState: SkipBackState.BackToTop)
        {
            this.startTime = DateTime.Now;
        }

        /// <inheritdoc />
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);

            // 成功を表示する時間がとても短いと判断したら追加時間待機する。
            int timeExecute = (int)(DateTime.Now - this.startTime).TotalMilliseconds;
            // Remaining wait, traced: with the default 3000 ms and 1200 ms spent since
            // construction, time is 1800 and the thread sleeps that long; if construction was 3500
            // ms ago, time is -500 and there is no wait.
            int time = ViewModelSettings.WaitTimeForConnectionSuccess - timeExecute;
            if (time > 0)
            {
                Thread.Sleep(time);
            }

            this.AutoNavigateCommand.Execute();
        }

    }
}
