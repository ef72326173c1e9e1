/*
 * Drives the capture preview. A small control window lists languages, view models and popup types,
 * and each choice re-applies settings or rebuilds the separate main window that shows the chosen
 * screen. A closed WPF window cannot be shown again, so the Closed handler always replaces the
 * main window with a fresh instance. Code that closes the main window then continues on the
 * replacement. Closing the control window ends the process.
 */
using Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexUseCases;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.EvleBex.WPF.Debug.Factories;
using Selnevel.IJ.EvleBex.WPF.Debug.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Factories;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Selnevel.IJ.EvleBex.WPF.View.Properties;
using SResource = Selnevel.IJ.EvleBex.WPF.View.Properties.Resources;

namespace Selnevel.IJ.EvleBex.WPF.View
{
    /// <summary>
    /// CaptureModeWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class CaptureModeWindow : Window
    {
        /// <summary>
        /// Field initializers run before the constructor, so the main window exists before any
        /// selection handler fires. The factory is static because initializers cannot call instance
        /// members.
        /// </summary>
        private MainWindow mainWindow = CreateMainWindowForCaptureMode();

        public CaptureModeWindow()
        {
            InitializeComponent();

            LangItems.ItemsSource = AppModelDictionaries.ISOAndLCIDCorrespondenceDictionary;
            // Setting the selection here already raises LangItems_SelectionChanged. Its view-model
            // step returns early because nothing is selected yet.
            LangItems.SelectedItem = AppModelDictionaries.ISOAndLCIDCorrespondenceDictionary.
                FirstOrDefault(pair => pair.Key == AppModelSettings.ExeLangID);
            ViewModelItems.ItemsSource = AppDictionaries.ViewModelEvleBexUseCaseTypeDictionary.Keys;
            PopupItems.ItemsSource = CreatePopupTypeDictionary();
            OfflinePath.Text = Properties.Settings.Default.OfflineModePath;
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
            if (mainWindow.PageContent.Content is ViewModelBase oldViewModel)
            {
                oldViewModel.Dispose();
            }

            mainWindow = CreateMainWindowForCaptureMode();
            mainWindow.Closed += OnMainWindowClosed;
        }

        private Dictionary<string, PopupType> CreatePopupTypeDictionary()
        {
            var ret = new Dictionary<string, PopupType>();

            // Enumのリストとして取得
            var popupTypesListEnum = Enum.GetNames(typeof(PopupType));

            // 設定リストにViewModelのEnum設定を追加
            foreach (var item in popupTypesListEnum)
            {
                // GetNames returns distinct names, so Add never meets a duplicate key.
                ret.Add(item, (PopupType)Enum.Parse(typeof(PopupType),item));
            }

            return ret;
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
                AppSettingHandler.SetLangID(LangID);
                // Re-applies settings and resources in the same order as CaptureModeRunner, but
                // with no residence parameter and true for the app-model flag.
                AppSettingHandler.SetViewModelSettings(null);        // ResourcesでCulture後に利用
                AppSettingHandler.SetAppModelSettings(true);         // ResourcesでCulture後に利用
                AppSettingHandler.SetViewModelResources();
                AppSettingHandler.SetAppModelResources();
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

            if(mainWindow.IsVisible)
            {
                // Close raises OnMainWindowClosed synchronously, which swaps the field to a new
                // instance. The lines below therefore configure and show that new window.
                mainWindow.Close();
            }

            mainWindow.VmNameOnCreateWindow = selectedTypeName;
            mainWindow.Show();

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
                    ((IPopupHandler)mainWindow).ShowPopupDialog((PopupType)PopupItems.SelectedValue);
                }
            }
            else
            {
                ((IPopupHandler)mainWindow).HidePopupDialog(false);
            }
        }

        private static MainWindow CreateMainWindowForCaptureMode()
        {
            // Unlike the debug runner, this passes null to the view-model factory in place of the
            // main window.
            return new MainWindow(DebugEvleBexUseCaseFactory.CreateEvleBexUseCaseList,
                (vmType, mainWindow, msUseCaseList) => ViewModelFactory.CreateInstance(vmType, null, msUseCaseList),
                AppDictionaries.ViewModelEvleBexUseCaseTypeDictionary,
                DebugEvleBexUseCaseFactory.Cleanup);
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
            var useCaseList = DebugEvleBexUseCaseFactory.CreateEvleBexUseCaseList(new List<Type>() { typeof(EvleBexOnlineProcessUseCase) });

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
