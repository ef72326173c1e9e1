/*
 * Builds view models through a ViewModelFactory fed with the app's routing tables and AppWorld's
 * use-case factory, and hands each one a Window that ignores navigation and control calls, runs UI
 * work inline and queues every popup it is asked to show. Tests then drive a screen's async
 * navigation and wait, with 10-second limits, for its data or a popup.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Factories;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;
using Selnevel.IJ.EvleBex.WPF.App.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexUseCases;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels;
using Selnevel.IJ.Setup.Core.CoreObjects.DLFileFullPathInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Xunit;

namespace AppModel.Tests
{
    /// <summary>
    /// Screens as the program builds them (its screen table and use-case factory), shown in a
    /// window that records the popups they show, over the app model and the stand-ins' world.
    /// </summary>
    public class ScreenTests : AppWorld
    {
        private readonly Window window = new Window();

        public ScreenTests()
        {
            // The static table is replaced for each test so screen IDs come from the app's own
            // name table.
            ViewModelDictionaries.Dictionaries = new ScreenIds();
        }

        [Fact]
        public async Task LanguageChosenFromTheSmartGSListReachesThePrinterWhichMovesOn()
        {
            this.ChooseUsbPrinter();
            var initialSetup = this.UseCase<EvleBexInitialSetupUseCase>();
            using (var proxy = new ProxyServer())
            {
                // The contents address is https; the test proxy serves it as plain http.
                WebRequest.RegisterPrefix("https://redirect.example/", new PlainHttp());
                // The zip holds the English SmartGS contents: a Language list scene with two
                // items, Help mapped to a manual at the negative position, and an inkfill scene
                // titled Filling.
                proxy.Files["/rd.cgi"] = Zip("SGS/EN/Contents.xml", "<SmartGSContents><StatusDetail><Status name=\"language\"><Scene title=\"Language\" listView=\"true\">"
                    + "<List><Item title=\"English\" param=\"english\"/><Item title=\"French\" param=\"french\"/></List>"
                    + "<Button title=\"Help\" type=\"Manual\" position=\"NegativeButton\"/><Button title=\"OK\" type=\"Select\" position=\"PositiveButton\"/></Scene></Status>"
                    + "<Status name=\"inkfill\"><Scene title=\"Filling\" progressView=\"true\" progress=\"%d min\"/></Status></StatusDetail></SmartGSContents>");
                // The download must finish inside the using block, since disposing the proxy
                // restores the system proxy.
                Assert.Equal(ViewProcessResult.Success, initialSetup.ExecuteSmartGSDLProcess());
            }

            var smartGS = this.Show<SmartGSViewModel>();
            // Not awaited here: the session keeps polling until StopPoling in finally, which must
            // run even when an assertion fails.
            var session = smartGS.OnNavigatedAsync();
            try
            {
                Assert.True(SpinWait.SpinUntil(() => smartGS.ViewData?.TitleStr == "Language" && smartGS.NextPositionButton != null, 10000));
                // Help's Manual type shows up as ShowWebManual on the cancel-position button.
                Assert.Equal(SmartGSButtonType.ShowWebManual, smartGS.CancelPositionButton.ActionType);
                // Index 1 picks french; the OK button sends it and the printer's status moves on
                // to the Filling scene.
                smartGS.SelectedComboBoxParameter = smartGS.ListDatas[1].Param;
                smartGS.NextPositionButton.Command.Execute();

                Assert.True(SpinWait.SpinUntil(() => smartGS.ViewData.TitleStr == "Filling", 10000));
            }
            finally
            {
                initialSetup.StopPoling();
                await session;
            }
        }

        [Fact]
        public async Task DriverInstallThatFailsShowsTheInstallErrorPopup()
        {
            this.ChooseUsbPrinter();
            // An empty MD__ folder registered as the downloaded driver package; installing from it
            // fails and the screen shows InstallError.
            var package = Path.Combine(this.Folder, "MD__");
            Directory.CreateDirectory(package);
            StorageFactory.GetSharedInstance<IAppDLFilePathInfo>().Add(new AppDLFilePathInfo { AppID = "MD__", AppFileFullPath = package, AppVer = "1.0" });

            await this.Show<DriverInstallViewModel>().OnNavigatedAsync();

            // Popups come from the screen's work on other threads, so TryTake waits up to 10 s for
            // the first one.
            Assert.True(this.window.Popups.TryTake(out var popup, 10000));
            Assert.Equal(PopupType.InstallError, popup);
        }

        private T Show<T>() where T : IViewModelBase
        {
            // Uses the same use-case factory as the test, so the screen works on the printer and
            // downloads the test stored.
            var factory = new ViewModelFactory(AppDictionaries.ViewModelRouteNavigatorTypeDictionary, AppDictionaries.ViewModelEvleBexUseCaseTypeDictionary, this.Factory);
            return (T)factory.CreateViewModel(typeof(T).Name, this.window);
        }

        private static byte[] Zip(string entryName, string text)
        {
            using (var stream = new MemoryStream())
            {
                // The archive is disposed before ToArray so its central directory is written into
                // the stream.
                using (var archive = new ZipArchive(stream, ZipArchiveMode.Create))
                using (var entry = new StreamWriter(archive.CreateEntry(entryName).Open(), Encoding.UTF8))
                {
                    entry.Write(text);
                }

                return stream.ToArray();
            }
        }

        private sealed class PlainHttp : IWebRequestCreate
        {
            /// <summary>
            /// Port -1 drops the explicit port so the http default applies; the new request then
            /// goes through the default web proxy, which is ProxyServer while one is open.
            /// </summary>
            public WebRequest Create(Uri uri) => WebRequest.CreateHttp(new UriBuilder(uri) { Scheme = "http", Port = -1 }.Uri);
        }

        /// <summary>
        /// The program's screen IDs of its view models (its popup and message-box rows name WPF
        /// views, which do not load here).
        /// </summary>
        private sealed class ScreenIds : IViewModelDictionaries
        {
            public IReadOnlyDictionary<string, string> AllScreenIdDictionary => AppDictionaries.ViewModelNameScreenIdDictionary;
        }

        private sealed class Window : INavigationHandler, IUIControlHandler, IUIThreadHandler, IPopupHandler<MessageBoxReturnType, MessageBoxType, PopupType>
        {
            /// <summary>
            /// Blocking, so a test can wait for a popup shown from another thread.
            /// </summary>
            public readonly BlockingCollection<PopupType> Popups = new BlockingCollection<PopupType>();

            public void Navigate(string viewModelName) { }
            public void NavigateToTop() { }
            public void DisableAllControls() { }
            public void DisableExitButton() { }
            public void EnableAllControls() { }
            public void EnableExitButton() { }
            public void CloseWindow() { }
            public void CloseWindowAndReboot() { }
            /// <summary>
            /// Runs on the caller's thread; there is no UI thread here.
            /// </summary>
            public void RunOnUIThread(Action action) => action();
            public T RunOnUIThread<T>(Func<T> func) => func();
            public void ShowPopupDialog(PopupType popupType) => this.Popups.Add(popupType);
            public void HidePopupDialog(bool isEnableExitButton) { }
            public void ShowPopupWindow() { }
            /// <summary>
            /// Every message box is answered Ok.
            /// </summary>
            public MessageBoxReturnType ShowMessageBox(MessageBoxType messageBoxType, string message) => MessageBoxReturnType.Ok;
            public void StartProcessingViewTimer() { }
            public void ShowProcessingPopupIfNeeded() { }
            public void ResetProcessingViewTimer(bool isEnableExitButton) { }
        }
    }
}
