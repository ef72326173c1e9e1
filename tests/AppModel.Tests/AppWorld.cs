using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.EvleBex.WPF.App;
using Selnevel.IJ.EvleBex.WPF.App.ExeModes;
using Selnevel.IJ.EvleBex.WPF.App.Properties;
using Selnevel.IJ.EvleBex.WPF.AppModel;
using Selnevel.IJ.EvleBex.WPF.AppModel.ALM;
using Selnevel.IJ.EvleBex.WPF.AppModel.CoreHandlers;
using Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexUseCases;
using Selnevel.IJ.EvleBex.WPF.AppModel.Factories;
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;
using Xunit;

namespace AppModel.Tests
{
    /// <summary>
    /// The program started once as Main and NormalMode start it (close steps, constants, settings
    /// and tables of every layer, statistics, analytics), without its window. Each test gets a copy
    /// of the stand-ins' world, an empty state folder and shared storage, and the use-case factory
    /// that NormalMode builds from the program's tables.
    /// </summary>
    public abstract class AppWorld : IDisposable
    {
        static AppWorld()
        {
            // The user's locale of the machine the program runs on (this one has none).
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.GetCultureInfo("en-US");
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture;
            var commonApp = new CommonApp<ExeMode, ExeParamName>(
                AppDictionaries.ExeModeDictionary,
                AppDictionaries.ExeModeTypeDictionary,
                AppDictionaries.ExeParamDictionary,
                AppDictionaries.ExeParamNameValueConditionDictionary);
            EvleBexCloseProcesses.RegisterCloseProcess();
            new WindowlessMode().Run(commonApp.GetParams(new[] { "/LANGID:1033" }));
        }

        protected AppWorld()
        {
            this.Folder = Path.Combine(Path.GetTempPath(), "appmodel-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.Folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "world.xml"), Path.Combine(this.Folder, "world.xml"));
            Environment.SetEnvironmentVariable("SELNEVEL_STUB_WORLD", Path.Combine(this.Folder, "world.xml"));
            Environment.SetEnvironmentVariable("SELNEVEL_STUB_STATE", Path.Combine(this.Folder, "state"));
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.Combine(this.Folder, "desktop"));
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture;
            StorageFactory.Cleanup();
            this.Factory = new EvleBexUseCaseFactory(
                AppModelDictionaries.UseCaseTypeDictionary,
                AppModelDictionaries.UseCaseServiceTypeDictionary,
                AppModelDictionaries.ServiceDllWrapperTypeDictionary,
                AppModelDictionaries.DllWrapperArgsDictionary);
        }

        protected string Folder { get; }

        protected EvleBexUseCaseFactory Factory { get; }

        public virtual void Dispose()
        {
            this.Factory.Cleanup();
            EvleBexDLSrcDstMakeHandler.DeleteDLFile();
            Directory.Delete(this.Folder, true);
        }

        /// <summary>Changes the world of this test (text of the world file).</summary>
        protected void ChangeWorld(string oldText, string newText)
        {
            var world = Path.Combine(this.Folder, "world.xml");
            File.WriteAllText(world, File.ReadAllText(world).Replace(oldText, newText));
        }

        /// <summary>The app use case of the type, as the view-model factory hands it to a screen.</summary>
        protected T UseCase<T>() => (T)this.Factory.CreateAppUseCaseList(new[] { typeof(T) }).Single();

        /// <summary>
        /// The USB path of the screens (WaitConnectUSB, then DetectUSBDevice): the printer found
        /// becomes the target, and its USB printer is stored for the setup steps.
        /// </summary>
        protected EvleBexConnectionUseCase ChooseUsbPrinter()
        {
            var connection = this.UseCase<EvleBexConnectionUseCase>();
            Assert.Equal(ViewProcessResult.Success, connection.SearchTargetUsbPrinter());
            connection.TargetPrinter = connection.DetectedAllPrinters.First(p => p.IsUsbConnected);
            connection.SaveStorageUsbPrinterForStep3();
            return connection;
        }

        /// <summary>
        /// NormalMode without its window (WPF does not run here).
        /// </summary>
        private sealed class WindowlessMode : NormalMode
        {
            protected override void CreateAndShowWindow()
            {
            }
        }
    }
}
