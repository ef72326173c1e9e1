/*
 * Hosts the application's pages and popups in the main window and hands its XAML-named controls to
 * the base class through the overridden content properties. The constructor wires Loaded to shrink
 * the content viewbox to fit the screen work area and wires Closing to run the exit command.
 * Navigation first sends page-view and popup-view events through CrossModelHandler, then runs the
 * base navigation. A popup is shown in this order: disable the exit button, dispose of the current
 * popup, then on the UI thread build the registered view for the popup type and bind it to the
 * current page content.
 */
namespace Selnevel.IJ.EvleBex.WPF.View.Windows
{
    using System;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels;
    using System.Windows;
    using System.Windows.Controls;
    using Selnevel.IJ.Common.View.Windows;
    using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;
    using Selnevel.IJ.EvleBex.WPF.View.Properties;
    using Selnevel.IJ.EvleBex.WPF.View.MessageBox;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
    using System.Diagnostics.CodeAnalysis;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using System.Windows.Media;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.ViewInterfaces;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;

    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "")]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "")]
    public partial class MainWindow : MainWindowBase, IPopupHandler<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        /// <summary>
        /// Gets the page content contol
        /// </summary>
        public override ContentControl PageContentBase
        {
            get
            {
                // Returns the field generated from the XAML element, so base-class code that works
                // on PageContentBase acts on this window's page area.
                return this.PageContent;
            }

            set
            {
                this.PageContent = value;
            }
        }

        /// <summary>
        /// Gets the popup content contol
        /// </summary>
        public override ContentControl PopupContentBase
        {
            get
            {
                return this.PopupContent;
            }

            set
            {
                this.PopupContent = value;
            }
        }

        /// <summary>
        /// Gets the focus guard contol
        /// </summary>
        protected override Grid FocusGuardBase
        {
            get
            {
                return this.FocusGuard;
            }

            set
            {
                this.FocusGuard = value;
            }
        }

        /// <summary>
        /// Gets or sets Notify page transition start time
        /// </summary>
        protected override int NotifyStartTime { get; set; } = ViewConstants.NotifyNavigateProcessingStartTime;

        /// <summary>
        /// Gets or sets Notify page transition time
        /// </summary>
        protected override int NotifyEndMinTime { get; set; } = ViewConstants.NotifyNavigateProcessingTimespan;

        /// <summary>
        /// Initializes a new instance of the MainWindow class.
        /// </summary>
        /// <param name="viewModelFactory">Page factory</param>
        public MainWindow(IViewModelFactory viewModelFactory)
            : base(viewModelFactory)
        {
            this.InitializeComponent();

            this.Loaded += new RoutedEventHandler(this.MainWindow_Loaded);

            // Any close of the window, the caption button included, goes through the exit command.
            this.Closing += this.MainWindow_Closing;
        }

        /// <inheritdoc />
        protected override void SetWindowStyle()
        {
            // Records the handle in the shared AppModelSettings before the caption buttons are
            // hidden and scaling is disabled on the same window.
            AppModelSettings.Settings.ApplicationWindowHandle = WindowStyler.GetWindowHandle(this);
            WindowStyler.HideCaptionButton(this);
            WindowStyler.DisableScaling(this);
        }

        /// <inheritdoc />
        protected override void ShowProcessingPopupDialog()
        {
            // The progress popup goes through the same path as every other popup, so it also
            // replaces any popup already shown.
            this.ShowPopupDialog(PopupType.Progress);
        }

        /// <inheritdoc />
        public override void Navigate(string nextViewModelName)
        {
            try
            {
                // Inside try/finally, so base navigation still runs if either event send throws;
                // the exception still propagates after navigation.
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_pageview);
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_popupview);
            }
            finally
            {
                base.Navigate(nextViewModelName);
            }
        }

        /// <inheritdoc />
        public MessageBoxReturnType ShowMessageBox(MessageBoxType messageBoxType, string message)
        {
            // Runs the message box on the UI thread with this window as owner and returns the
            // button the user chose.
            return this.RunOnUIThread(() => EvleBexMessageBox.Show(messageBoxType, message, this));
        }

        /// <inheritdoc />
        public void ShowPopupDialog(PopupType popupType)
        {
            //DisablePageExit
            this.DisableExitButton();

            // Clearing the old popup first keeps at most one popup in PopupContent.
            this.DisposeAndDeletePopup();

            this.RunOnUIThread(() =>
            {
                Type type;
                // For an unregistered popup type nothing is shown, but the exit button stays
                // disabled and the previous popup is already gone.
                if (ViewDictionaries.PopupTypeDictionary.TryGetValue(popupType, out type))
                {
                    //Create instance from Type
                    UserControl popupView = Activator.CreateInstance(type) as UserControl;
                    // The popup shares the page's current content as its DataContext, so it binds
                    // to the same view model as the page.
                    popupView.DataContext = this.PageContent.Content;
                    this.PopupContent.Content = popupView;

                    //Popup FoucusGuard Display
                    this.FocusGuard.Background = new SolidColorBrush(Colors.Black);

                    //Popup Show
                    IViewModelBase page = this.PageContent.Content as IViewModelBase;
                    if (page != null)
                    {
                        // The flag is set only when the page content implements IViewModelBase.
                        page.IsPopupShow = true;
                    }
                }
            });
        }

        /// <summary>
        /// Called after window loaded
        /// </summary>
        /// <param name="sender">origin of the event</param>
        /// <param name="e">event arguments</param>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Keeps the aspect ratio: with a 1280-wide work area, MaxWidth 1600 and 1600x900
            // contents, MaxWidth becomes 1280 and MaxHeight 1280*900/1600 = 720.
            if (SystemParameters.WorkArea.Width < this.viewBox.MaxWidth)
            {
                this.viewBox.MaxWidth = SystemParameters.WorkArea.Width;
                this.viewBox.MaxHeight = this.viewBox.MaxWidth * this.WindowContents.Height / this.WindowContents.Width;
            }

            // Checked after the width fit so both limits hold; with a 700 work-area height and a
            // 23 caption, MaxHeight becomes 677 and MaxWidth 677*1600/900, about 1204.
            if (SystemParameters.WorkArea.Height < this.viewBox.MaxHeight + SystemParameters.WindowCaptionHeight)
            {
                this.viewBox.MaxHeight = SystemParameters.WorkArea.Height - SystemParameters.WindowCaptionHeight;
                this.viewBox.MaxWidth = this.viewBox.MaxHeight * this.WindowContents.Width / this.WindowContents.Height;
            }
        }

        /// <summary>
        /// The operation when exiting the window.
        /// </summary>
        /// <param name="sender">origin of the event</param>
        /// <param name="e">event arguments</param>
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The close is not cancelled here; the exit command runs and closing continues unless
            // that command changes it.
            this.ExecuteExitCommand();
        }
    }
}
