using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// EULAの画面
    /// </summary>
    public class EulaViewModel : EvleBexViewModelBase
    {
        /// <summary>
        /// The EULA folder is Resources\EULA next to the running executable.
        /// </summary>
        private readonly string eulaFolder = Path.Combine(
            Path.GetDirectoryName(
                Process.GetCurrentProcess().MainModule.FileName),
                "Resources",
                "EULA");

        private string eulaText;

        /// <summary>
        /// Initializes a new instance of the <see cref="EulaViewModel"/> class.
        /// </summary>
        public EulaViewModel(object[] objectArgs) : base(objectArgs, ExitButtonState.CanBeDisabled)
        {
            this.EulaText = GetEulaTextFromFile(this.eulaFolder);
            this.MsUseCase = this.ExtractAppUseCase<IMSetupMyPreparationUseCase>();

            // With no licence text read there is nothing to agree to, so the button does nothing.
            this.AgreeEULACommand = this.RegisterCommand(() =>
            {
                if (string.IsNullOrEmpty(this.EulaText))
                {
                    return;
                }

                this.GoToNext();
            }, nameof(this.AgreeEULACommand), ViewCommandType.Type2);

            this.DisagreeEULACommand = this.RegisterCommand(() =>
            {
                this.ShowMessageBox(MessageBoxType.DisagreeEULA);
            }, nameof(this.DisagreeEULACommand), ViewCommandType.Type4);

            // Confirming the disagree message closes the window and ends the setup.
            this.InnerMessageBoxYesCommand = RegisterInnerCommand(() =>
            {
                this.CloseWindow();
            }, nameof(InnerMessageBoxYesCommand), ViewCommandType.Type8);
        }

        /// <summary>
        /// Gets or sets EULA text
        /// </summary>
        public string EulaText {
            get
            {
                return this.eulaText;
            }

            set
            {
                SetViewStateProperty(ref this.eulaText, value);
            }
        }

        /// <summary>
        /// Gets or sets the AgreeEULACommand
        /// </summary>
        public CommandExecutor AgreeEULACommand { get; set; }

        /// <summary>
        /// Gets or sets the DisagreeEULACommand
        /// </summary>
        public CommandExecutor DisagreeEULACommand { get; set; }
        
        /// <summary>
        /// EULAフォルダからEULA本文を取得
        /// </summary>
        internal string GetEulaTextFromFile(string eulaFolder)
        {
            // If the file is missing or cannot be read, the empty string is returned, the screen
            // shows no text and the licence cannot be agreed to.
            string eulaText = string.Empty;
            string eulaFile = string.Empty;

            string asiaPrefix = "AS_";
            string code = CommonViewModelSettings.ExeLangCultureID;

            // いまはen-US, zh-CN, zh-TWのみ地域特有のEULAをもつ
            if ((code == "en-US" || code == "zh-CN" || code == "zh-TW") && CommonViewModelSettings.ExeResidence == "asia")
            {
                eulaFile = Path.Combine(eulaFolder, asiaPrefix + code + ".txt");
            }
            else
            {
                eulaFile = Path.Combine(eulaFolder, code + ".txt");
            }

            try
            {
                // The EULA files are read as UTF-16.
                using (var sr =
                    new StreamReader(eulaFile, Encoding.GetEncoding("UTF-16")))
                {
                    eulaText = sr.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                // The error is only written to the console and is not shown to the user.
                Console.WriteLine(e.Message);
            }

            return eulaText;
        }

        /// <summary>
        /// Get EvleBex Module
        /// </summary>
        protected IMSetupMyPreparationUseCase MsUseCase { get; }
    }
}
