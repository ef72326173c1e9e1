/*
 * Drives the capture preview. A small control window lists languages, view models, popups and
 * message boxes with their screen IDs; a language choice is handed to the start mode's callback,
 * and the other choices show the chosen screen, popup or message box in the separate main window.
 * A closed WPF window cannot be shown again, so the Closed handler always replaces the main window
 * with a fresh instance. Closing the control window ends the process.
 */
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.ViewModel.Factories;
using Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexUseCases;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.EvleBex.WPF.Debug.Factories;
using Selnevel.IJ.EvleBex.WPF.Debug.Properties;
using Selnevel.IJ.EvleBex.WPF.View.Windows;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View
{
    /// <summary>
    /// CaptureModeWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class CaptureModeWindow : Window
    {
        private readonly IReadOnlyDictionary<string, string> viewModelNameScreenIdDictionary;
        private readonly IReadOnlyDictionary<object, string> popupScreenIdDictionary;
        private readonly IReadOnlyDictionary<object, string> messageBoxScreenIdDictionary;
        private readonly IReadOnlyDictionary<Type, Type> routeNavigatorTypeDictionary;
        private readonly IReadOnlyDictionary<Type, IEnumerable<Type>> viewModelUseCaseTypeDictionary;
        private readonly Action<int> changeLangID;

        private MainWindow mainWindow;

        /// <summary>
        /// The screens get no route navigator, so they show but do not move on.
        /// </summary>
        public CaptureModeWindow(
            IReadOnlyDictionary<string, string> viewModelNameScreenIdDictionary,
            IReadOnlyDictionary<object, string> popupScreenIdDictionary,
            IReadOnlyDictionary<object, string> messageBoxScreenIdDictionary,
            IReadOnlyDictionary<Type, IEnumerable<Type>> viewModelUseCaseTypeDictionary,
            Action<int> changeLangID)
            : this(viewModelNameScreenIdDictionary, popupScreenIdDictionary, messageBoxScreenIdDictionary, new Dictionary<Type, Type>(), viewModelUseCaseTypeDictionary, changeLangID)
        {
        }

        protected CaptureModeWindow(
            IReadOnlyDictionary<string, string> viewModelNameScreenIdDictionary,
            IReadOnlyDictionary<object, string> popupScreenIdDictionary,
            IReadOnlyDictionary<object, string> messageBoxScreenIdDictionary,
            IReadOnlyDictionary<Type, Type> routeNavigatorTypeDictionary,
            IReadOnlyDictionary<Type, IEnumerable<Type>> viewModelUseCaseTypeDictionary,
            Action<int> changeLangID)
        {
            this.viewModelNameScreenIdDictionary = viewModelNameScreenIdDictionary;
            this.popupScreenIdDictionary = popupScreenIdDictionary;
            this.messageBoxScreenIdDictionary = messageBoxScreenIdDictionary;
            this.routeNavigatorTypeDictionary = routeNavigatorTypeDictionary;
            this.viewModelUseCaseTypeDictionary = viewModelUseCaseTypeDictionary;
            this.changeLangID = changeLangID;
            // The main window exists before any selection handler fires.
            mainWindow = CreateMainWindowForCaptureMode();

            InitializeComponent();

            LangItems.ItemsSource = CommonAppModelDictionaries.ISOAndLCIDCorrespondenceDictionary;
            // Setting the selection here already raises LangItems_SelectionChanged. Its view-model
            // step returns early because nothing is selected yet.
            LangItems.SelectedItem = CommonAppModelDictionaries.ISOAndLCIDCorrespondenceDictionary.
                FirstOrDefault(pair => pair.Key == CommonAppModelSettings.ExeLangID);
            ViewModelItems.ItemsSource = viewModelNameScreenIdDictionary;
            PopupItems.ItemsSource = popupScreenIdDictionary;
            MessageBoxItems.ItemsSource = messageBoxScreenIdDictionary;
            OfflinePath.Text = App.Properties.Settings.Default.OfflineModePath;
            mainWindow.Closed += OnMainWindowClosed;
        }

        protected override void OnClosed(EventArgs e)
        {
            // If the main window is open, closing it raises OnMainWindowClosed, which builds a new
            // hidden instance before the process exits.
            mainWindow.Close();
            base.OnClosed(e);

            // TreeViewの持つ各タスクのEvent条件の起動抑止状態を解除するためにProgramを終了する
            Environment.Exit(0);
        }

        private void OnMainWindowClosed(object sender, EventArgs e)
        {
            // Disposes the view model the closed window was showing, then builds and subscribes a
            // replacement window.
            (mainWindow.PageContentBase.Content as IDisposable)?.Dispose();

            mainWindow = CreateMainWindowForCaptureMode();
            mainWindow.Closed += OnMainWindowClosed;
        }

        /// <summary>
        ///     言語カルチャ変更ボタン処理
        /// </summary>
        private void LangItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Lang IDの変更を行う
            // この変更は実行中だと上書きが反映されずexeファイル実行前に
            // 上書きは完了している必要があるため、画面を飛ばすこと
            if (Int32.TryParse(LangItems.SelectedValue.ToString(), out var LangID))
            {
                //exe指定のLangIDから、ユーザー指定のLangIDに上書き
                changeLangID?.Invoke(LangID);
            }

            // 言語を切り替えたらウィンドウの表示の切り替えも行う(Window切り替え)
            ViewModelItems_SelectionChanged(sender, e);
        }

        /// <summary>
        ///     ViewModelを切り替え時の処理。
        ///     同時に表示している画面を切り替える。
        /// </summary>
        private void ViewModelItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedTypeName = ViewModelItems.SelectedValue as string;

            if (String.IsNullOrEmpty(selectedTypeName))
            {
                return;
            }

            if (!mainWindow.IsVisible)
            {
                mainWindow.Show();
            }

            // Navigate builds the chosen view model and disposes the one shown before.
            mainWindow.Navigate(selectedTypeName);
            ScreenId.Text = "Screen ID: " + viewModelNameScreenIdDictionary[selectedTypeName];

            // With Left 100 and Width 300, this window's right edge is 400, so a main window at
            // 200 is moved to 405.
            if (mainWindow.Left < (Left + Width))
            {
                mainWindow.Left = Left +Width+5;
            }
        }

        /// <summary>
        ///     ポップアップ表示を切り替え時の処理
        /// </summary>
        private void PopupItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reuses the checkbox logic, so picking a popup shows it only while Show Popup is
            // checked.
            PopupCheck_Click(sender,null);
        }

        /// <summary>
        ///     ポップアップ表示を行うボタン押下時の処理
        /// </summary>
        private void PopupCheck_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, and only true shows a popup.
            if (PopupCheck.IsChecked == true)
            {
                if (PopupItems.SelectedValue != null)
                {
                    mainWindow.ShowPopupDialog((PopupType)PopupItems.SelectedValue);
                    ScreenId.Text = "Screen ID: " + popupScreenIdDictionary[PopupItems.SelectedValue];
                }
            }
            else
            {
                mainWindow.HidePopupDialog(false);
            }
        }

        /// <summary>
        ///     メッセージボックス表示ボタン押下時の処理
        /// </summary>
        private void ShowMessageBox_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBoxItems.SelectedValue != null)
            {
                ScreenId.Text = "Screen ID: " + messageBoxScreenIdDictionary[MessageBoxItems.SelectedValue];
                mainWindow.ShowMessageBox((MessageBoxType)MessageBoxItems.SelectedValue, string.Empty);
            }
        }

        private MainWindow CreateMainWindowForCaptureMode()
        {
            // The screens get their use cases from the debug factory, built from the app model's
            // type dictionaries.
            return new MainWindow(new ViewModelFactory(routeNavigatorTypeDictionary,
                viewModelUseCaseTypeDictionary,
                CreateUseCaseFactory()));
        }

        private static DebugEvleBexUseCaseFactory CreateUseCaseFactory()
        {
            return new DebugEvleBexUseCaseFactory(AppModelDictionaries.UseCaseTypeDictionary,
                AppModelDictionaries.UseCaseServiceTypeDictionary,
                AppModelDictionaries.ServiceDllWrapperTypeDictionary,
                AppModelDictionaries.DllWrapperArgsDictionary);
        }

        private void GetOnlineResource_Click(object sender, RoutedEventArgs e)
        {
        }

        private void GetOfflineResource_Click(object sender, RoutedEventArgs e)
        {
            // 現状cml生成関連のリソースを扱うCaptureモードではないが不都合はないと判断する
            DebugSettings.IsCaptureMode = false;

            // The path is read from the text box at each click, so edits there apply to the next
            // click.
            DebugSettings.IsOfflineMode = true;
            DebugSettings.OfflineModeFilePath = OfflinePath.Text;

            // CommonLatestDLも行う
            var useCaseList = CreateUseCaseFactory().CreateAppUseCaseList(new List<Type>() { typeof(EvleBexOnlineProcessUseCase) });

            if (useCaseList.FirstOrDefault() is EvleBexOnlineProcessUseCase onlineProcessUseCase)
            {
                onlineProcessUseCase.ExecuteCommonLatestDLProcess();
            }

            // Restores the capture state: capture on and offline off, whatever they were before.
            DebugSettings.IsCaptureMode = true;
            DebugSettings.IsOfflineMode = false;
        }
    }
}
