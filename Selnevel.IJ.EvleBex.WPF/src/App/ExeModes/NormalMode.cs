/*
 * Runs the standard launch: Initialize sets up the services, then CreateAndShowWindow builds and
 * shows the main window. Both methods are virtual, so DebugMode can extend them while keeping this
 * order.
 */
using System.Collections.Generic;
using System.Windows;

using Selnevel.IJ.Common.App;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.View.Windows;
using Selnevel.IJ.Common.ViewModel.Factories;
using Selnevel.IJ.EvleBex.WPF.AppModel.ALM;
using Selnevel.IJ.EvleBex.WPF.AppModel.Factories;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.EvleBex.WPF.View.Windows;
using Selnevel.IJ.EvleBex.WPF.App.Properties;

namespace Selnevel.IJ.EvleBex.WPF.App.ExeModes
{
    internal class NormalMode : EvleBexExeModeBase
    {
        protected override void Run(List<EvleBexExeParam> exeParamList)
        {
            Initialize(exeParamList);

            CreateAndShowWindow();
        }

        /// <summary>
        /// Statistics are initialized before the logger, then packet capture for development
        /// builds, then analytics with the GAMode configuration value. The result of
        /// GetConfiguration is cast with as, so a value that is not a string becomes null.
        /// </summary>
        protected virtual void Initialize(List<EvleBexExeParam> exeParamList)
        {
            // ALMの初期化
            InitializeALM(exeParamList, EvleBexAlmTags.AlmTagActionDictionary);

            // Loggerの初期化
            InitializeLogger();

            // パケットロガーの初期化
            InitializePacketLogger();

            // GAの初期化
            string gaMode = AppSettingHandler.GetConfiguration(ExeParamName.GAMode) as string;
            bool isDevelopmentVersion = AppSettingHandler.IsDevelopmentVersion;
            InitializeGA(gaMode, isDevelopmentVersion);
        }

        protected virtual void CreateAndShowWindow()
        {
            // The use-case factory is built from the four type dictionaries and handed to the
            // view-model factory.
            EvleBexUseCaseFactory useCaseFactory = new EvleBexUseCaseFactory(AppModelDictionaries.UseCaseTypeDictionary,
                                                                                      AppModelDictionaries.UseCaseServiceTypeDictionary,
                                                                                      AppModelDictionaries.ServiceDllWrapperTypeDictionary,
                                                                                      AppModelDictionaries.DllWrapperArgsDictionary);
            ViewModelFactory vmFactory = new ViewModelFactory(AppDictionaries.ViewModelRouteNavigatorTypeDictionary,
                                                                AppDictionaries.ViewModelEvleBexUseCaseTypeDictionary,
                                                                useCaseFactory);

            // Registers the factory's Cleanup to run when the application closes, before the
            // window that uses the factory is shown.
            AppCloseProcessor.RegistProcess(() => vmFactory.Cleanup());
            // ShowTopView returns the shown window, which is then measured for DPI and screen size
            // and recorded as usage statistics.
            MainWindowBase window = new MainWindow(vmFactory).ShowTopView();

            // Almの編集
            EvleBexAlmUsageInfo.CreateAndUpdate(EvleBexAlmTags.FontSize, WindowStyler.GetWindowDPI(window));
            EvleBexAlmUsageInfo.CreateAndUpdate(EvleBexAlmTags.ScreenSize, WindowStyler.GetScreenSize(window));
        }
    }
}
