using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
	/// <summary>SmartGS ViewModel</summary>
	public class SmartGSViewModel : EvleBexViewModelBase
	{
        /// <summary>screenId for SmartGS</summary>
        public string SmartgsScreenId { get; protected set; } = "3-4-2";

        /// <summary>screenId for Error</summary>
        public string ErrorScreenId { get; protected set; } = "3-4-4";

        /// <summary>Connection Error count</summary>
        private static int connectionErrorCount = 0;

		/// <summary>Connection error analytics</summary>
		public IUsageInfo ConnectionErrorCount { get; set; } = new UsageInfo("ConnectionErrorCount");

		/// <summary>Error status with contents analytics</summary>
		public IUsageInfo ErrorStatusWithContents { get; set; } = new UsageInfo("ErrorStatusWithContents");

		/// <summary>Error status without contents analytics</summary>
		public IUsageInfo ErrorStatusWithoutContents { get; set; } = new UsageInfo("ErrorStatusWithoutContents");

		/// <summary>Smart GS status analytics</summary>
		public IUsageInfo SmartGSStatus { get; set; } = new UsageInfo("SmartGSStatus");

		/// <summary>Initial setup usecase</summary>
		private readonly IMSetupInitialSetupUseCase initialSetupUseCase;

		/// <summary>processing start time</summary>
		private DateTime processingStartTime;

		/// <summary>Current received data</summary>
		private ISmartGSScenesData currentReceivedScene;

		/// <summary>Current printer status</summary>
		private ISmartGSParamStatus currentSmartGsStatus;

		/// <summary>view data</summary>
		private ISmartGSViewData viewData;

		/// <summary>selected
		/// Combo box item</summary>
		private string selectedComboBoxParameter;

		/// <summary>Processing label string</summary>
		private string processingStr;

		/// <summary>Processing Remain total time</summary>
		private int processingRemainTime;

		/// <summary>Processing Remain total time</summary>
		private int processingTotalTime;

		/// <summary>condition for show 5th Ink view element</summary>
		private bool isFifthInkViewVisible;

		/// <summary>condition for show 6th Ink view element</summary>
		private bool isSixthInkViewVisible;

		/// <summary>1st InkState image path</summary>
		private string firstInkViewImagePath;

		/// <summary>1st InkState string</summary>
		private string firstInkViewStr;

		/// <summary>2nd InkState image path</summary>
		private string secondInkViewImagePath;

		/// <summary>2nd InkState string</summary>
		private string secondInkViewStr;

		/// <summary>3rd InkState image path</summary>
		private string thirdInkViewImagePath;

		/// <summary>3rd InkState string</summary>
		private string thirdInkViewStr;

		/// <summary>4th InkState image path</summary>
		private string fourthInkViewImagePath;

		/// <summary>4th InkState string</summary>
		private string fourthInkViewStr;

		/// <summary>5th InkState image path</summary>
		private string fifthInkViewImagePath;

		/// <summary>5th InkState string</summary>
		private string fifthInkViewStr;

		/// <summary>6th InkState image path</summary>
		private string sixthInkViewImagePath;

		/// <summary>6th InkState string</summary>
		private string sixthInkViewStr;

		/// <summary>Is connection error occurred</summary>
		private bool? isConnectionError;

		/// <summary>Is processing status</summary>
		private bool? isProcessingStatus;

		/// <summary>Is Caution popup show</summary>
		private bool? isCautionPopupShow;

		/// <summary>Is confirm ink filled state - Show Guide Contents for SmartGS</summary>
		private bool isConfirmInkFilledState;

		/// <summary>IsPositionButtonVisible</summary>
		private bool isPositiveButtonVisible;

		/// <summary>IsNegativeButtonVisible</summary>
		private bool isNegativeButtonVisible;

		/// <summary>IsBackButtonVisible</summary>
		private bool isBackButtonVisible;

		/// <summary>Next Position Button</summary>
		private ISmartGSButtonData nextPositionButton;

		/// <summary>Back Position Button</summary>
		private ISmartGSButtonData backPositionButton;

		/// <summary>Cancel Position Button</summary>
		private ISmartGSButtonData cancelPositionButton;

		/// <summary>kind of string selected</summary>
		public ObservableCollection<ISmartGSListData> ListDatas { get; set; }
            = new ObservableCollection<ISmartGSListData>();

        /// <summary>SyncObject</summary>
        private readonly object syncObject = new object();

		/// <summary>
		/// Contructor
		/// </summary>
		/// <param name="objectArgs">Vindow info data</param>
		public SmartGSViewModel(object[] objectArgs)
			: base(
				  objectArgs,
				  skipBackState: SkipBackState.TurnOnSkipBack,
				  exitButtonState: ExitButtonState.TurnOff)
		{
			// When the use case cannot be extracted the constructor stops here, so no event
			// handlers, startup process, view data or commands are set up for this instance.
			this.initialSetupUseCase = this.ExtractAppUseCase<IMSetupInitialSetupUseCase>();
			if (this.initialSetupUseCase == null)
			{
				return;
			}
			// Handlers are attached before the initial scene is read, so a scene or ink count
			// change raised from now on reaches this view model.
			this.initialSetupUseCase.PropertyChanged += this.InitialSetupUseCase_PropertyChanged;
			this.initialSetupUseCase.SmartGsStatusInfo.CollectionChanged += this.PrinterReciveFromPrinterInfo_CollectionChanged;
			// The startup process marks processing first, which starts the minimum display timer
			// and disables the exit button before the SmartGS run begins.
			this.StartupProcess = () => {
				this.IsProcessingStatus = true;
				return this.initialSetupUseCase.StartSmartGS();
			};
			this.ViewData = this.initialSetupUseCase.ScenesDataInfo?.InitialScene;
			// The caution popup is shown and closed only through these two commands or through a
			// scene change, which always hides it.
			this.ShowCautionPopupCommand = this.RegisterCommand(() => { this.IsCautionPopupShow = true; }, nameof(this.ShowCautionPopupCommand), ViewCommandType.ReturnViewAsync);
			this.ClosePositionCommand = this.RegisterCommand(() => { this.IsCautionPopupShow = false; }, nameof(this.ClosePositionCommand), ViewCommandType.ReturnViewSync );
		}

		/// <summary>
		/// Recieved ViewData from usecase
		/// </summary>
		public ISmartGSViewData ViewData
		{
			get
			{
				return this.viewData;
			}

			set
			{
				this.SetViewStateProperty(ref this.viewData, value, nameof(this.ViewData));
			}
		}

		/// <summary>
		/// Receive SmartGS Processing info
		/// </summary>
		public string ProcessingStr
		{
			get
			{
				return this.processingStr;
			}

			set
			{
				this.SetViewStateProperty(ref this.processingStr, value, nameof(this.ProcessingStr));
			}
		}

		/// <summary>
		/// Receive Remain Processing Time
		/// </summary>
		public int ProcessingRemainTime
		{
			get
			{
				return this.processingRemainTime;
			}

			set
			{
				this.SetViewStateProperty(ref this.processingRemainTime, value, nameof(this.ProcessingRemainTime));
			}
		}

		/// <summary>
		/// Receive Total Processing Time
		/// </summary>
		public int ProcessingTotalTime
		{
			get
			{
				return this.processingTotalTime;
			}

			set
			{
				this.SetViewStateProperty(ref this.processingTotalTime, value, nameof(this.ProcessingTotalTime));
			}
		}

		/// <summary>
		/// Set Display detail while Outkey is missing
		/// </summary>
		public bool IsNextPositionButtonVisible
		{
			get
			{
				return this.isPositiveButtonVisible;
			}

			set
			{
				this.SetViewStateProperty(ref this.isPositiveButtonVisible, value, nameof(this.IsNextPositionButtonVisible));
			}
		}

		/// <summary>
		/// Set Display detail while Outkey is missing
		/// </summary>
		public bool IsCancelPositionButtonVisible
		{
			get
			{
				return this.isNegativeButtonVisible;
			}

			set
			{
				this.SetViewStateProperty(ref this.isNegativeButtonVisible, value, nameof(this.IsCancelPositionButtonVisible));
			}
		}

		/// <summary>
		/// Set Display detail while Outkey is missing
		/// </summary>
		public bool IsBackPositionButtonVisible
		{
			get
			{
				return this.isBackButtonVisible;
			}

			set
			{
				this.SetViewStateProperty(ref this.isBackButtonVisible, value, nameof(this.IsBackPositionButtonVisible));
			}
		}

		/// <summary>
		/// Receive &quot;Next&quot; Button -  ViewDetailsData
		/// </summary>
		public ISmartGSButtonData NextPositionButton
		{
			get
			{
				return this.nextPositionButton;
			}

			set
			{
				this.SetViewStateProperty(ref this.nextPositionButton, value, nameof(this.NextPositionButton));
			}
		}

		/// <summary>
		/// Receive &quot;Cancel&quot; Button - ViewDetailsData
		/// </summary>
		public ISmartGSButtonData CancelPositionButton
		{
			get
			{
				return this.cancelPositionButton;
			}

			set
			{
				this.SetViewStateProperty(ref this.cancelPositionButton, value, nameof(this.CancelPositionButton));
			}
		}

		/// <summary>
		/// Receive &quot;Back&quot; Button - ViewDetailsData
		/// </summary>
		public ISmartGSButtonData BackPositionButton
		{
			get
			{
				return this.backPositionButton;
			}

			set
			{
				this.SetViewStateProperty(ref this.backPositionButton, value, nameof(this.BackPositionButton));
			}
		}

		/// <summary>
		/// Receive ViewData - 5th Ink view element Visibility
		/// </summary>
		public bool IsFifthInkViewElementVisible
		{
			get
			{
				return this.isFifthInkViewVisible;
			}

			set
			{
				this.SetViewStateProperty(ref this.isFifthInkViewVisible, value, nameof(this.IsFifthInkViewElementVisible));
			}
		}

		/// <summary>
		/// Receive ViewData - 6th Ink view element Visibility
		/// </summary>
		public bool IsSixthInkViewElementVisible
		{
			get
			{
				return this.isSixthInkViewVisible;
			}

			set
			{
				this.SetViewStateProperty(ref this.isSixthInkViewVisible, value, nameof(this.IsSixthInkViewElementVisible));
			}
		}

		/// <summary>
		/// Receive ViewData - 1st Ink image path
		/// </summary>
		public string FirstInkViewImagePath
		{
			get
			{
				return this.firstInkViewImagePath;
			}

			set
			{
				this.SetViewStateProperty(ref this.firstInkViewImagePath, value, nameof(this.FirstInkViewImagePath));
			}
		}

		/// <summary>
		/// Receive ViewData - 1st Ink string
		/// </summary>
		public string FirstInkViewStr
		{
			get
			{
				return this.firstInkViewStr;
			}

			set
			{
				this.SetViewStateProperty(ref this.firstInkViewStr, value, nameof(this.FirstInkViewStr));
			}
		}

		/// <summary>
		/// Receive ViewData - 2nd Ink image path
		/// </summary>
		public string SecondInkViewImagePath
		{
			get
			{
				return this.secondInkViewImagePath;
			}

			set
			{
				this.SetViewStateProperty(ref this.secondInkViewImagePath, value, nameof(this.SecondInkViewImagePath));
			}
		}

		/// <summary>
		/// Receive ViewData - 2nd Ink string
		/// </summary>
		public string SecondInkViewStr
		{
			get
			{
				return this.secondInkViewStr;
			}

			set
			{
				this.SetViewStateProperty(ref this.secondInkViewStr, value, nameof(this.SecondInkViewStr));
			}
		}

		/// <summary>
		/// Receive ViewData - 3rd Ink image path
		/// </summary>
		public string ThirdInkViewImagePath
		{
			get
			{
				return this.thirdInkViewImagePath;
			}

			set
			{
				this.SetViewStateProperty(ref this.thirdInkViewImagePath, value, nameof(this.ThirdInkViewImagePath));
			}
		}

		/// <summary>
		/// Receive ViewData - 3rd Ink string
		/// </summary>
		public string ThirdInkViewStr
		{
			get
			{
				return this.thirdInkViewStr;
			}

			set
			{
				this.SetViewStateProperty(ref this.thirdInkViewStr, value, nameof(this.ThirdInkViewStr));
			}
		}

		/// <summary>
		/// Receive ViewData - 4th Ink image path
		/// </summary>
		public string FourthInkViewImagePath
		{
			get
			{
				return this.fourthInkViewImagePath;
			}

			set
			{
				this.SetViewStateProperty(ref this.fourthInkViewImagePath, value, nameof(this.FourthInkViewImagePath));
			}
		}

		/// <summary>
		/// Receive ViewData - 4th Ink string
		/// </summary>
		public string FourthInkViewStr
		{
			get
			{
				return this.fourthInkViewStr;
			}

			set
			{
				this.SetViewStateProperty(ref this.fourthInkViewStr, value, nameof(this.FourthInkViewStr));
			}
		}

		/// <summary>
		/// Receive ViewData - 5th Ink image path
		/// </summary>
		public string FifthInkViewImagePath
		{
			get
			{
				return this.fifthInkViewImagePath;
			}

			set
			{
				this.SetViewStateProperty(ref this.fifthInkViewImagePath, value, nameof(this.FifthInkViewImagePath));
			}
		}

		/// <summary>
		/// Receive ViewData - 5th Ink view element
		/// </summary>
		public string FifthInkViewStr
		{
			get
			{
				return this.fifthInkViewStr;
			}

			set
			{
				this.SetViewStateProperty(ref this.fifthInkViewStr, value, nameof(this.FifthInkViewStr));
			}
		}

		/// <summary>
		/// Receive ViewData - 6th Ink image path
		/// </summary>
		public string SixthInkViewImagePath
		{
			get
			{
				return this.sixthInkViewImagePath;
			}

			set
			{
				this.SetViewStateProperty(ref this.sixthInkViewImagePath, value, nameof(this.SixthInkViewImagePath));
			}
		}

		/// <summary>
		/// Receive ViewData - 6th Ink view element
		/// </summary>
		public string SixthInkViewStr
		{
			get
			{
				return this.sixthInkViewStr;
			}

			set
			{
				this.SetViewStateProperty(ref this.sixthInkViewStr, value, nameof(this.SixthInkViewStr));
			}
		}

		/// <summary>
		/// Receive selected changed data from ViewData
		/// </summary>
		public string SelectedComboBoxParameter
		{
			get
			{
				return this.selectedComboBoxParameter;
			}

			set
			{
				this.SetViewStateProperty(ref this.selectedComboBoxParameter, value, nameof(this.SelectedComboBoxParameter));
			}
		}

		/// <summary>
		/// Is connection error occurred
		/// </summary>
		public bool? IsConnectionError
		{
			get
			{
				return this.isConnectionError;
			}

			set
			{
				// The value is stored before the exit button is updated, because
				// EnableExitButtonForSmartGS reads IsConnectionError back and would otherwise see
				// the old value.
				this.SetViewStateProperty(ref this.isConnectionError, value, nameof(this.IsConnectionError));
				// A null value changes the stored state but leaves the exit button as it is.
				if (value == true)
				{
					this.DisableExitButton();
				}
				else if (value == false)
				{
					this.EnableExitButtonForSmartGS();
				}
			}
		}

		/// <summary>
		/// Processing Status
		/// </summary>
		public bool? IsProcessingStatus
		{
			get
			{
				return this.isProcessingStatus;
			}

			set
			{
				if (value == true)
				{
					// The start time is recorded only when processing turns on; the matching false
					// branch measures against it.
					this.processingStartTime = DateTime.Now;
					this.SetViewStateProperty(ref this.isProcessingStatus, value, nameof(this.IsProcessingStatus));
					this.DisableExitButton();
				}
				else if (value == false)
				{
					// Processing is kept visible for at least 2000 ms. For example, if it turned
					// off 500 ms after it started, the thread sleeps 1500 ms before the state
					// changes. This blocks the calling thread.
					var differenceInMilliSec = (int)(DateTime.Now - this.processingStartTime).TotalMilliseconds;
					if (differenceInMilliSec < 2000)
					{
						Thread.Sleep(2000 - differenceInMilliSec);
					}

					// The state is stored before the exit button is re-enabled, so the check in
					// EnableExitButtonForSmartGS sees processing as off.
					this.SetViewStateProperty(ref this.isProcessingStatus, value, nameof(this.IsProcessingStatus));
					this.EnableExitButtonForSmartGS();
				}
			}
		}

		/// <summary>
		/// Caution Popup Show
		/// </summary>
		public bool? IsCautionPopupShow
		{
			get
			{
				return this.isCautionPopupShow;
			}

			set
			{
				// The value is stored first so the exit button check reads the new popup state.
				this.SetViewStateProperty(ref this.isCautionPopupShow, value, nameof(this.IsCautionPopupShow));
				if (value == true)
				{
					this.DisableExitButton();
				}
				else if (value == false)
				{
					this.EnableExitButtonForSmartGS();
				}
			}
		}

		/// <summary>
		/// Caution Popup Command
		/// </summary>
		public CommandExecutor ShowCautionPopupCommand { get; set; }

		/// <summary>
		/// Caution Popup Command
		/// </summary>
		public CommandExecutor ClosePositionCommand { get; set; }

		/// <summary>
		/// Confirm Ink Filled State (empty ink) - out from SmartGS procedure
		/// </summary>
		public bool IsConfirmInkFilledState
		{
			get
			{
				return this.isConfirmInkFilledState;
			}

			set
			{
				this.SetViewStateProperty(ref this.isConfirmInkFilledState, value, nameof(this.IsConfirmInkFilledState));
			}
		}

		/// <summary>
		/// Run When Navigated the View
		/// </summary>
		/// <returns>task object</returns>
		public override async Task OnNavigatedAsync()
		{
			await base.OnNavigatedAsync().ConfigureAwait(false);
			// Turning processing off here passes through the 2000 ms minimum display wait before
			// the completion event is sent and navigation continues.
			this.IsProcessingStatus = false;
			CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_sgs_complete);
			this.AutoNavigateCommand.Execute();
		}

		/// <summary>
		/// Information is sent from GSInitalSetupUseCase
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">property changed arguments</param>
		private void InitialSetupUseCase_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Scene data and printer status arrive through two separate events; the same lock
			// serialises them so the current scene and status are not changed halfway through a
			// scene switch.
			lock (this.syncObject)
			{
				// if no any data inside
				if (!(sender is IMSetupInitialSetupUseCase initialSetup))
				{
					return;
				}

				// A null ScenesDataInfo reaching ChangeSceneBySceneData throws
				// ArgumentNullException inside the lock.
				if (e.PropertyName == nameof(initialSetup.ScenesDataInfo))
				{
					this.ChangeSceneBySceneData(initialSetup.ScenesDataInfo);
				}

				if (e.PropertyName == nameof(initialSetup.InkColorCount))
				{
					var inkColorCount = initialSetup.InkColorCount;

					// show 5th Ink element
					if (inkColorCount > 4)
					{
						this.IsFifthInkViewElementVisible = true;
					}

					// show 6th Ink element
					if (inkColorCount > 5)
					{
						this.IsSixthInkViewElementVisible = true;
					}
				}
			}
		}

		/// <summary>
		/// handle collection changed event - informationData from printer
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">collection change event arguments</param>
		private void PrinterReciveFromPrinterInfo_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			lock (this.syncObject)
			{
				if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
				{
					// Each added status becomes current in order, so when several items are added
					// at once the last one is the status that remains.
					foreach (var item in e.NewItems)
					{
						if (!(item is ISmartGSParamStatus paramData))
						{
							continue;
						}

						this.currentSmartGsStatus = paramData;
						// If the status matches the scene already shown, only the progress and ink
						// values are refreshed; otherwise a scene switch is attempted.
						if (this.currentReceivedScene?.StatusName == this.currentSmartGsStatus.PrinterStatus)
						{
							this.SetPrinterStatus();
						}
						else
						{
							this.ChangeSceneByMainStatus();
						}
					}
				}
			}
		}

		/// <summary>
		/// Change scene by MainStatus
		/// </summary>
		/// <param name="scenesDataInfo">new received scene</param>
		private void ChangeSceneBySceneData(ISmartGSScenesData scenesDataInfo)
		{
			this.currentReceivedScene = scenesDataInfo ?? throw new ArgumentNullException(nameof(scenesDataInfo));

			// A scene with no status name is treated as a connection error. A scene with a status
			// but a SceneCount of zero leaves the current screen unchanged.
			if (scenesDataInfo.StatusName == null)
			{
				this.ChangeToErrorScene();
			}
			else if (scenesDataInfo.SceneCount != 0)
			{
				this.ChangeSceneByMainStatus();
			}
		}

		/// <summary>
		/// set value for change Scene to Error page
		/// </summary>
		private void ChangeToErrorScene()
		{
			this.IsConnectionError = true;
			this.ChangeScene(this.currentReceivedScene.ErrorScene);
			this.SendAppAnalytics();
		}

		/// <summary>
		/// Change Scene via scene data update
		/// </summary>
		private void ChangeSceneByMainStatus()
		{
			// The scene is applied only when its status name matches either the printer status or
			// the support code; otherwise the screen stays as it is.
			if (this.currentSmartGsStatus?.PrinterStatus != this.currentReceivedScene?.StatusName)
			{
				if (this.currentSmartGsStatus?.CurrentSupportCode != this.currentReceivedScene?.StatusName)
				{
					// return for not update Scene data
					return;
				}
			}

			// update value was added for hide error page - force update return message
			this.IsConnectionError = false;

			// The confirm ink filled guide content is shown only for this exact status name and
			// cleared for every other status.
			if (this.currentReceivedScene.StatusName == "waiting_confirm_ink_filled")
			{
				this.IsConfirmInkFilledState = true;
			}
			else
			{
				this.IsConfirmInkFilledState = false;
			}

			this.ChangeScene(this.currentReceivedScene.DefaultScene);
			this.SetPrinterStatus();
			this.SendAppAnalytics();
		}

		/// <summary>
		/// Screen change method
		/// </summary>
		/// <param name="viewData">ViewData</param>
		private void ChangeScene(ISmartGSViewData viewData)
		{
			// Any open caution popup is closed on every scene change, which also lets the exit
			// button be re-enabled.
			this.HidePopupWithoutProcessing();
			if (viewData.IsAutoReply)
			{
				this.IsProcessingStatus = true;
			}
			else
			{
				this.IsProcessingStatus = false;
			}
			this.ViewData = viewData;

			// ListDatas may be bound to the view, so it is refilled on the UI thread. If the new
			// scene has no combo box, the old items are left in place.
			this.RunOnUIThread(() => {
				if (viewData.IsShowComboBox)
				{
					this.ListDatas.Clear();
					foreach (var item in viewData.ListDatas)
					{
						this.ListDatas.Add(item);
					}
				}
			});
			bool isNextPositionButtonExist = false;
			bool isCancelPositionButtonExist = false;
			bool isBackPositionButtonExist = false;
			// All three buttons are cleared first so a button from the previous scene does not
			// remain when the new scene omits it. If two items share a position, the last one
			// wins.
			this.NextPositionButton = null;
			this.CancelPositionButton = null;
			this.BackPositionButton = null;
			foreach (var item in viewData.ButtonList)
			{
				// GetButtonAction returns null for action types it does not handle, and the
				// command is registered with that null.
				item.Command = this.RegisterInnerCommand(this.GetButtonAction(item), item.ActionType.ToString(), ViewCommandType.ChooseFileAsync);
				switch (item.PositionType)
				{
					case SmartGSButtonPosition.Next:
						this.NextPositionButton = item;
						isNextPositionButtonExist = true;
						break;
					case SmartGSButtonPosition.Cancel:
						this.CancelPositionButton = item;
						isCancelPositionButtonExist = true;
						break;
					case SmartGSButtonPosition.Back:
						this.BackPositionButton = item;
						isBackPositionButtonExist = true;
						break;
				}
			}
			this.IsNextPositionButtonVisible = isNextPositionButtonExist;
			this.IsCancelPositionButtonVisible = isCancelPositionButtonExist;
			this.IsBackPositionButtonVisible = isBackPositionButtonExist;
		}

		/// <summary>
		/// Generate Action from CurrentSmartGSScenesData
		/// </summary>
		/// <param name="buttonData">CurrentButton Data</param>
		/// <returns>Action method</returns>
		private Action GetButtonAction(ISmartGSButtonData buttonData)
		{
			switch (buttonData.ActionType)
			{
				case SmartGSButtonType.Next:
					return () => {
						// The Next and Back actions move within the scene data without contacting
						// the printer.
						lock (this.syncObject)
						{
							this.currentReceivedScene.GoToNextScene();
							this.ChangeScene(this.currentReceivedScene.CurrentScene);
						}
					};
				case SmartGSButtonType.Back:
					return () => {
						lock (this.syncObject)
						{
							this.currentReceivedScene.BackToPreviousScene();
							this.ChangeScene(this.currentReceivedScene.CurrentScene);
						}
					};
				case SmartGSButtonType.SendData:
					return () => {
						// Send data
						this.initialSetupUseCase.ButtonClick(this.currentSmartGsStatus.PrinterStatus, this.currentSmartGsStatus.CurrentSupportCode, buttonData.SendData);
						this.IsProcessingStatus = true;
					};
				case SmartGSButtonType.SendSelectedData:
					return () => {
						// Send data
						this.initialSetupUseCase.SendProperty(this.currentSmartGsStatus.PrinterStatus, this.currentSmartGsStatus.CurrentSupportCode, this.SelectedComboBoxParameter);
						this.IsProcessingStatus = true;
					};
				case SmartGSButtonType.ShowWebManual:
					return () => {
						CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_sgs_web_manual_show);
						this.initialSetupUseCase.OpenWebViaBrowser(WebManualType.WEB_SGSPrinterError, this.initialSetupUseCase.GetPDR(), this.currentSmartGsStatus.CurrentSupportCode);
					};
				case SmartGSButtonType.ShowWebManualForConnectionError:
					return () => {
						CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_sgs_web_gs_show);
						this.initialSetupUseCase.OpenWebViaBrowser(WebManualType.WEB_SGSError, false);
						// Opening the connection error manual also closes the wizard window.
						this.CloseWindow();
					};
			}

			return null;
		}

		/// <summary>
		/// Set PrinterStatus
		/// </summary>
		private void SetPrinterStatus()
		{
			// No status has been received yet, so there is nothing to display.
			if (this.currentSmartGsStatus == null)
			{
				return;
			}

			// Processing Show
			if (this.ViewData.IsShowProcessing)
			{
				this.ProcessingStr = string.Format(CultureInfo.CurrentCulture, this.currentReceivedScene.CurrentScene.ProgressString, this.currentSmartGsStatus.ProcessingMinuteString);
				// Despite its name, this property holds the elapsed time. For example, a total of
				// 10 with 4 remaining sets it to 6.
				this.ProcessingRemainTime = this.currentSmartGsStatus.ProcessingTotalTime - this.currentSmartGsStatus.ProcessingRemainTime;
				this.ProcessingTotalTime = this.currentSmartGsStatus.ProcessingTotalTime;
			}

			// Ink State Show
			if (this.ViewData.IsShowInkView)
			{
				foreach (var item in this.currentSmartGsStatus.InkInfos)
				{
					var inkState = item.InkImageStr;
					var inkViewImage = item.InkImagePath;

					// Ink orders outside 1 to 6 are ignored.
					switch (item.InkOrder)
					{
						case 1:
							this.FirstInkViewStr = inkState;
							this.FirstInkViewImagePath = inkViewImage;
							break;
						case 2:
							this.SecondInkViewStr = inkState;
							this.SecondInkViewImagePath = inkViewImage;
							break;
						case 3:
							this.ThirdInkViewStr = inkState;
							this.ThirdInkViewImagePath = inkViewImage;
							break;
						case 4:
							this.FourthInkViewStr = inkState;
							this.FourthInkViewImagePath = inkViewImage;
							break;
						case 5:
							this.FifthInkViewStr = inkState;
							this.FifthInkViewImagePath = inkViewImage;
							break;
						case 6:
							this.SixthInkViewStr = inkState;
							this.SixthInkViewImagePath = inkViewImage;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Send AppAnalytics
		/// </summary>
		private void SendAppAnalytics()
		{
			// A missing status name is reported as a connection error, and the static counter
			// increases across all instances of this view model.
			if (this.currentReceivedScene?.StatusName == null)
			{
				CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_sgs_connection_error_show);
				this.ShowScreenId.UpdateByValue(this.ErrorScreenId);
				this.ShowViewContentsId.UpdateByValue(this.ErrorScreenId);
				this.ConnectionErrorCount?.UpdateByValue(++connectionErrorCount);
			}
			else
			{
				this.ShowScreenId.UpdateByValue(this.SmartgsScreenId);
				this.ShowViewContentsId.UpdateByValue(this.SmartgsScreenId);
				// "error" is checked before the support code comparison, so a scene named "error"
				// is always counted as an error without contents.
				if (this.currentReceivedScene?.StatusName == "error")
				{
					var error = this.currentSmartGsStatus?.CurrentSupportCode;
					this.ErrorStatusWithoutContents.UpdateByValue(error);
					CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_sgs_error_without_contents);
				}
				else if (this.currentReceivedScene?.StatusName == this.currentSmartGsStatus?.CurrentSupportCode)	// CurrentSupportCodeDefine
				{
					var supportCode = this.currentSmartGsStatus?.CurrentSupportCode;
					this.ErrorStatusWithContents.UpdateByValue(supportCode);
					CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_sgs_error_with_contents);
				}
				else	// normal case
				{
					var printerSttaus = this.currentSmartGsStatus.PrinterStatus;
					this.SmartGSStatus.UpdateByValue(printerSttaus);
					CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_sgs_status);
				}
			}
		}

		/// <summary>
		/// Set @false from isCautionViewShow
		/// </summary>
		private void HidePopupWithoutProcessing()
		{
			this.IsCautionPopupShow = false;
		}

		/// <summary>
		/// Enable exit button for SmartGS
		/// </summary>
		private void EnableExitButtonForSmartGS()
		{
			// The exit button is re-enabled only when processing, connection error and caution
			// popup are all not true; a null value counts as not true.
			if (this.IsProcessingStatus != true && this.IsConnectionError != true && this.IsCautionPopupShow != true)
			{
				this.EnableExitButton();
			}
		}
	}
}
