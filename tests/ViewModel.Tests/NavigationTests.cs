// Screens built by the Common ViewModelFactory, driven through their commands; the next screen is
// the one the 001 route navigator names to the window.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Factories;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.Route;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels;
using Xunit;

namespace ViewModel.Tests
{
    public class NavigationTests
    {
        /// <summary>
        /// View model type mapped to its route navigator type. The canceling screen maps to null,
        /// so it has no navigator.
        /// </summary>
        private static readonly Dictionary<Type, Type> Navigators = new Dictionary<Type, Type>
        {
            [typeof(WelcomeViewModel)] = typeof(WelcomeRouteNavigator),
            [typeof(CommonProductsDLViewModel)] = typeof(CommonProductsDLRouteNavigator),
            [typeof(CommonProductsDLCancelingViewModel)] = null,
            [typeof(EulaViewModel)] = typeof(EulaRouteNavigator),
            [typeof(DriverInstallViewModel)] = typeof(DriverInstallRouteNavigator),
        };

        /// <summary>
        /// The use-case interfaces the factory requests for each screen; the single UseCaseDouble
        /// satisfies them all.
        /// </summary>
        private static readonly Dictionary<Type, IEnumerable<Type>> UseCases = new Dictionary<Type, IEnumerable<Type>>
        {
            [typeof(WelcomeViewModel)] = new[] { typeof(IMSetupMyPreparationUseCase) },
            [typeof(CommonProductsDLViewModel)] = new[] { typeof(IMSetupOnlineProcessUseCase), typeof(IMSetupMyPreparationUseCase) },
            [typeof(CommonProductsDLCancelingViewModel)] = new[] { typeof(IMSetupOnlineProcessUseCase) },
            [typeof(EulaViewModel)] = new[] { typeof(IMSetupMyPreparationUseCase) },
            [typeof(DriverInstallViewModel)] = new[] { typeof(IMSetupDriverSetupUseCase) },
        };

        /// <summary>
        /// xUnit creates a new instance for each test, so the use case, window and factory are
        /// fresh every time.
        /// </summary>
        private readonly UseCaseDouble useCase = new UseCaseDouble();
        private readonly WindowDouble window = new WindowDouble();
        private readonly ViewModelFactory factory;

        /// <summary>
        /// The settings are static, so they are set once for the class, with one object assigned to
        /// both properties.
        /// </summary>
        static NavigationTests()
        {
            var settings = new SettingsDouble();
            CommonViewModelSettings.Settings = settings;
            ViewModelDictionaries.Dictionaries = settings;
        }

        public NavigationTests()
        {
            this.factory = new ViewModelFactory(Navigators, UseCases, new UseCaseFactoryDouble(this.useCase));
        }

        /// <summary>
        /// Creates the screen by its type name, then blocks until OnNavigatedAsync finishes, so any
        /// navigation it starts is already under way when Show returns.
        /// </summary>
        private T Show<T>() where T : class, IViewModelBase
        {
            var viewModel = (T)this.factory.CreateViewModel(typeof(T).Name, this.window);
            viewModel.OnNavigatedAsync().Wait();
            return viewModel;
        }

        [Fact]
        public void TopScreenFromFactory_Next_GoesWhereItsNavigatorSays()
        {
            Assert.Equal(nameof(WelcomeViewModel), this.factory.TopViewModelName);

            // Next registers the firewall unblock through the use case, then navigates.
            this.Show<WelcomeViewModel>().DefaultNextButtonCommand.Execute();

            Assert.Equal(nameof(CommonProductsDLViewModel), this.window.NextName());
            Assert.True(this.useCase.FirewallRegistered);
        }

        [Fact]
        public void DownloadSucceeded_AutoNavigatesToEula()
        {
            // The default DownloadResult, CrossModelOK_Normal, is expected to make the screen
            // navigate on its own.
            this.Show<CommonProductsDLViewModel>();

            Assert.Equal(nameof(EulaViewModel), this.window.NextName());
        }

        [Fact]
        public void AgreeEula_GoesToLocationServiceCheck_OnlyOnceALicenceTextWasRead()
        {
            // No licence file lies next to the test runner, so the screen starts with no text.
            var eula = this.Show<EulaViewModel>();
            eula.AgreeEULACommand.Execute();
            // With no licence text, Agree must not navigate within 200 ms.
            Assert.False(this.window.Navigated.TryTake(out _, 200));

            eula.EulaText = "licence";
            eula.AgreeEULACommand.Execute();

            Assert.Equal("CheckLocationServiceViewModel", this.window.NextName());
        }

        [Fact]
        public void DisagreeEula_YesInMessageBox_RunsInnerYesCommandAndCloses()
        {
            this.window.Answer = MessageBoxReturnType.Yes;

            this.Show<EulaViewModel>().DisagreeEULACommand.Execute();

            // Closing may happen on another thread, so the test polls for up to 5 seconds.
            Assert.True(SpinWait.SpinUntil(() => this.window.Closed, 5000));
            Assert.Equal(MessageBoxType.DisagreeEULA, Assert.Single(this.window.MessageBoxes));
            // ActivityHistory is static and records the last command that ran.
            Assert.Equal("InnerMessageBoxYesCommand", ActivityHistory.LastCommandAsClone.CommandName);
        }

        [Fact]
        public void DriverInstalledAndSearchNeeded_GoesToSearchAfterInstall()
        {
            // Makes IsNeedSearchForExistenceCheck return true.
            this.useCase.NeedSearch = true;

            this.Show<DriverInstallViewModel>();

            Assert.Equal("SearchPrinterAfterDriverInstallViewModel", this.window.NextName());
        }

        [Fact]
        public void WhileACommandRuns_OthersAreDropped_AndAutoNavigateWaits()
        {
            // With the gate reset, Next blocks inside RegisterFirewallUnblock and stays the
            // running command.
            this.useCase.FirewallGate.Reset();
            var welcome = this.Show<WelcomeViewModel>();

            welcome.DefaultNextButtonCommand.Execute();
            // This waits until Next is recorded, which shows it has started before Back is
            // pressed.
            Assert.True(SpinWait.SpinUntil(() => ActivityHistory.LastCommandAsClone?.CommandName == "DefaultNextButtonCommand", 5000));
            // Back is expected to be dropped while Next is still running.
            welcome.DefaultBackButtonCommand.Execute();
            // AutoNavigate runs on a pool thread because it is expected to wait for Next and not
            // finish within 200 ms.
            var autoNavigate = Task.Run(() => welcome.AutoNavigateCommand.Execute());
            Assert.False(autoNavigate.Wait(200));

            // Releasing the gate lets Next finish and navigate.
            this.useCase.FirewallGate.Set();

            Assert.Equal(nameof(CommonProductsDLViewModel), this.window.NextName());
            Assert.True(autoNavigate.Wait(5000));
            // Once AutoNavigate has finished, no second navigation may follow.
            Assert.False(this.window.Navigated.TryTake(out _, 200));
            // Only Next appears in the executed list; the dropped Back is not recorded.
            Assert.Equal(new[] { "DefaultNextButtonCommand" }, ActivityHistory.LastAsClone.ExecutedCommandList.Select(c => c.CommandName));
        }

        [Fact]
        public void NextFailsForLackOfNavigator_BackStillRuns()
        {
            // Welcome is shown first so there is a screen to go back to.
            this.Show<WelcomeViewModel>();
            var canceling = this.Show<CommonProductsDLCancelingViewModel>();

            // Retried until Next passes the gate its startup popup command may still hold.
            Assert.True(SpinWait.SpinUntil(() =>
            {
                canceling.DefaultNextButtonCommand.Execute();
                return ActivityHistory.LastCommandAsClone?.CommandName == "DefaultNextButtonCommand";
            }, 5000));
            string backTo = null;
            // Back is retried with 50 ms waits until a navigation arrives.
            Assert.True(SpinWait.SpinUntil(() =>
            {
                canceling.DefaultBackButtonCommand.Execute();
                return this.window.Navigated.TryTake(out backTo, 50);
            }, 5000));

            Assert.Equal(nameof(WelcomeViewModel), backTo);
        }

        [Fact]
        public void PreNextStepThrows_NextPressedAgain_Navigates()
        {
            // The first firewall registration throws; the next one succeeds.
            this.useCase.FirewallError = new InvalidOperationException("firewall");
            var welcome = this.Show<WelcomeViewModel>();

            welcome.DefaultNextButtonCommand.Execute();
            // Null here means the error was consumed by the first Next.
            Assert.True(SpinWait.SpinUntil(() => this.useCase.FirewallError == null, 5000));
            string next = null;
            // Next is pressed again until a navigation arrives.
            Assert.True(SpinWait.SpinUntil(() =>
            {
                welcome.DefaultNextButtonCommand.Execute();
                return this.window.Navigated.TryTake(out next, 50);
            }, 5000));

            Assert.Equal(nameof(CommonProductsDLViewModel), next);
            Assert.True(this.useCase.FirewallRegistered);
        }

        [Fact]
        public void Back_PassesOverSkipOnBackScreen_AndIsRecordedAsOnBack()
        {
            this.Show<WelcomeViewModel>();
            this.Show<CommonProductsDLCancelingViewModel>();
            // History is Welcome, then the canceling screen, then Eula. Back from Eula is expected
            // to pass over the canceling screen.
            this.Show<EulaViewModel>().DefaultBackButtonCommand.Execute();

            Assert.Equal(nameof(WelcomeViewModel), this.window.NextName());
            this.Show<WelcomeViewModel>();
            // The Welcome screen shown after going back is expected to be recorded with the OnBack
            // state.
            Assert.Equal(NavigateState.OnBack, ActivityHistory.LastAsClone.NavigateState);
        }
    }
}
