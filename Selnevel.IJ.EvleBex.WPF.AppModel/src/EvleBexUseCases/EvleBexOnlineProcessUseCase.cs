using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel.CoreHandlers;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexUseCases
{
    /// <summary>
    ///     Step5:Define the useCases of module, implement the UseCase interface, and handle Event
    /// </summary>
    public sealed class EvleBexOnlineProcessUseCase
        : AppUseCaseBase, IMSetupOnlineProcessUseCase
    {

        #region Define and refer to an entity of kernel interactor and UI interactor
        /// <summary>
        ///     Online Process
        /// </summary>
        private readonly IOnlineProcessUseCase onlineProcessUseCase;

        /// <summary>
        /// Whether the online process is processing.
        /// </summary>
        private bool isProcessing;

        /// <summary>
        /// Total process count.
        /// </summary>
        private int totalProcessCount;

        /// <summary>
        /// Current process count.
        /// </summary>
        private int currentProcessCount;

        /// <summary>
        /// Total download size.
        /// </summary>
        private ulong totalDownloadSize;

        /// <summary>
        /// Already downloaded size.
        /// </summary>
        private ulong alreadyDonwloadedSize;

        #endregion

        #region Constructor
        /// <summary>
        /// Wraps the core online process use case, relays its progress to bindable properties and
        /// maps its results to screen results.
        /// </summary>
        public EvleBexOnlineProcessUseCase(object useCase)
            : base(useCase)
        {
            // Only an IOnlineProcessUseCase gets the handlers and the change relay. Every member
            // below reads this field without a null check, so the use case passed in must
            // implement that interface.
            this.onlineProcessUseCase = this.UseCase as IOnlineProcessUseCase;
            if (this.onlineProcessUseCase != null)
            {
                // The logger wrapper is stored first so that Initialize, the event subscription
                // and all later calls go through the returned object.
                this.onlineProcessUseCase = LoggerFactory.CreateAutoLogger(this.onlineProcessUseCase);
                this.onlineProcessUseCase.Initialize(new EvleBexXMLCheckHandler(), new EvleBexDLSrcDstMakeHandler(), new EvleBexGetApplicationUniqueInfoHandler());
                // Progress from the core reaches the screens only through this subscription.
                this.onlineProcessUseCase.PropertyChanged += this.OnlineProcessUseCase_PropertyChanged;
            }
        }
        #endregion


        #region Define data properties

        /// <summary>
        /// The PropertyChanged event
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the total process count for online process.
        /// </summary>
        public int TotalProcessCount
        {
            get { return this.totalProcessCount; }
            set
            {
                BindingHelper.SetProperty(ref this.totalProcessCount, value, this.PropertyChanged, this);
            }
        }

        /// <summary>
        /// Gets or sets the current process count for online process.
        /// </summary>
        public int CurrentProcessCount
        {
            get { return this.currentProcessCount; }
            set
            {
                BindingHelper.SetProperty(ref this.currentProcessCount, value, this.PropertyChanged, this);
            }
        }

        /// <summary>
        /// Gets or sets the value of total download size.
        /// Unit: Byte
        /// </summary>
        public ulong TotalDownloadSize
        {
            get { return this.totalDownloadSize; }
            set { BindingHelper.SetProperty(ref this.totalDownloadSize, value, this.PropertyChanged, this); }
        }

        /// <summary>
        /// Gets or sets the value of already downloaded size.
        /// Unit: Byte
        /// </summary>
        public ulong AlreadyDownloadedSize
        {
            get { return this.alreadyDonwloadedSize; }
            set { BindingHelper.SetProperty(ref this.alreadyDonwloadedSize, value, this.PropertyChanged, this); }
        }

        /// <summary>
        /// Gets or sets the flag that indicate whether online process is processing or not.
        /// </summary>
        public bool IsProcessing
        {
            get { return this.isProcessing; }
            set { BindingHelper.SetProperty(ref this.isProcessing, value, this.PropertyChanged, this); }
        }

        /// <summary>
        /// Gets the LatestDlFailDictionary.
        /// Key:exception detail. Value:HTTPStatus Code or Win32Code.
        /// If Key is empty, value will be WIN32 code. If Key is not empty, value will be HTTP status code.
        /// </summary>
        public Dictionary<string, uint> LatestDlFailDictionary
        {
            // Read from the core use case on each access, not cached here.
            get { return this.onlineProcessUseCase.LatestDlFailDictionary; }
        }

        /// <summary>
        /// Gets the AppDlFailDictionary.
        /// Key:exception detail. Value:HTTPStatus Code or Win32Code.
        /// If Key is empty, value will be WIN32 code. If Key is not empty, value will be HTTP status code.
        /// </summary>
        public Dictionary<string, uint> AppDlFailDictionary
        {
            get { return this.onlineProcessUseCase.AppDlFailDictionary; }
        }
        #endregion



        #region Implement methods
        /// <summary>
        /// Cancel online process.
        /// </summary>
        /// <returns>
        /// Return whether the cancel is success. Success:True,Fail:False
        /// </returns>
        public bool CancelProcess()
        {
            // Nothing is running, so there is nothing to cancel and false is returned.
            if (!this.onlineProcessUseCase.IsProcessing)
            {
                return false;
            }

            // The cancel runs on a thread-pool task and is not awaited, so true means the request
            // was started, not that processing has stopped.
            Task.Run(() =>
                {
                    this.onlineProcessUseCase.CancelProcess();
                });

            return true;
        }
        /// <summary>
        /// Any result other than Successful ends the flow. Unlike the model download, no analytics
        /// event is sent for common failures.
        /// </summary>
        public ViewProcessResult ExecuteCommonLatestDLProcess()
        {
            // Only the totals are reset, and through the fields, so no change notification fires.
            // Current count and downloaded size keep their old values until the core reports new
            // ones.
            this.InitializeTotalValue();
            var result = this.onlineProcessUseCase.ExecuteLatestDLProcess(LatestType.Common);
            if (result != DownloadSetupResult.Successful)
            {
                return ViewProcessResult.CrossModelNGInterrupt;
            }

            return ViewProcessResult.CrossModelOK_Normal;
        }

        public ViewProcessResult ExecuteModelLatestDLProcess()
        {
            this.InitializeTotalValue();
            var result = this.onlineProcessUseCase.ExecuteLatestDLProcess(LatestType.Model);
            // Failure details go to analytics only for Failed. Other non-successful results still
            // interrupt but send nothing.
            if (result == DownloadSetupResult.Failed)
            {
                // One event per entry, latest-info failures first, then application download
                // failures.
                this.SendAppAnalyzeDlFailEvent(this.LatestDlFailDictionary);
                this.SendAppAnalyzeDlFailEvent(this.AppDlFailDictionary);
            }

            if (result != DownloadSetupResult.Successful)
            {
                return ViewProcessResult.CrossModelNGInterrupt;
            }

            return ViewProcessResult.CrossModelOK_Normal;
        }

        public ViewProcessResult ExecuteOnlyModelLatestDLAndParse()
        {
            this.InitializeTotalValue();
            // Only latest-info failures are reported on this path; AppDlFailDictionary is not
            // sent.
            var result = this.onlineProcessUseCase.ExecuteOnlyLatestDLAndParse(LatestType.Model);
            if (result == DownloadSetupResult.Failed)
            {
                this.SendAppAnalyzeDlFailEvent(this.LatestDlFailDictionary);
            }

            if (result != DownloadSetupResult.Successful)
            {
                return ViewProcessResult.CrossModelNGInterrupt;
            }

            return ViewProcessResult.CrossModelOK_Normal;
        }
        #endregion

        #region Private Method

        /// <summary>
        /// Clear TotalValueForAllDL.
        /// </summary>
        private void InitializeTotalValue()
        {
            this.totalProcessCount = 0;
            this.totalDownloadSize = 0;
        }

        /// <summary>
        /// Notify OnlineProcessUseCase value changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Notify Which item value is changed</param>
        private void OnlineProcessUseCase_PropertyChanged(
            object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Changes from any sender that is not an IOnlineProcessUseCase are ignored.
            var argSender = sender as IOnlineProcessUseCase;
            if (argSender != null)
            {
                // Cases match the core's property names as strings, so renaming a core property
                // silently stops its relay.
                switch (e.PropertyName)
                {
                    case "TotalProcessCount":
                        {
                            this.TotalProcessCount = argSender.TotalProcessCount;
                            break;
                        }
                    case "CurrentProcessCount":
                        {
                            this.CurrentProcessCount = argSender.CurrentProcessCount;
                            break;
                        }
                    // The core's names differ from ours: DlTotalFilesSize feeds TotalDownloadSize
                    // and AlreadyDownloadSize feeds AlreadyDownloadedSize.
                    case "DlTotalFilesSize":
                        {
                            this.TotalDownloadSize = argSender.DlTotalFilesSize;
                            break;
                        }
                    case "AlreadyDownloadSize":
                        {
                            this.AlreadyDownloadedSize = argSender.AlreadyDownloadSize;
                            break;
                        }
                    case "IsProcessing":
                        {
                            this.IsProcessing = argSender.IsProcessing;
                            break;
                        }

                    // Other core properties are not passed on to the screens.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Send App Analyze for Download Dail.
        /// 1.Send App Analyze for Latest Download Error.
        /// 2.Send App Analyze for App Download Error.
        /// </summary>
        /// <param name="dlFailDictionary"> LatestDlFailDictionary or AppDlFailDictionary </param>
        private void SendAppAnalyzeDlFailEvent(Dictionary<string, uint> dlFailDictionary)
        {
            // A null dictionary sends nothing; an empty one skips the loop.
            if (dlFailDictionary == null)
            {
                return;
            }

            for (int i = 0; i < dlFailDictionary.Count; i++)
            {
                var paramPair = new Dictionary<string, object>();
                // Entries are taken in the dictionary's enumeration order.
                var detail = dlFailDictionary.ToList()[i].Key;
                var result = dlFailDictionary.ToList()[i].Value.ToString();

                // Entries with an empty detail are never sent; the property docs describe their
                // values as Win32 codes.
                if (!string.IsNullOrEmpty(detail))
                {
                    // Detail is capped at 100 characters, so a 250-character message sends only
                    // characters 0 to 99.
                    if (detail.Length > 100)
                    {
                        detail = detail.Substring(0, 100);
                    }

                    paramPair.Add(ViewModelConstants.EventParam_detail, detail);

                    // The code is attached only when its decimal form has exactly three digits:
                    // 404 is sent, while 5 or 1234 is left out.
                    if (result?.Length == 3)
                    {
                        paramPair.Add(ViewModelConstants.EventParam_result, result);
                    }

                    // One analytics event per reported failure.
                    CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_download_failed, paramPair);
                }
            }
        }
        #endregion
    }
}
