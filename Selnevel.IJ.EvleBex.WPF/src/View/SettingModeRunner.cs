/*
 * Stores configuration values from the start-up parameters, prints them as text to a console
 * attached to the process, and shuts the application down without opening any window.
 */
using System.Collections.Generic;
using System.Windows;
using Selnevel.IJ.EvleBex.WPF.View.Properties;

namespace Selnevel.IJ.EvleBex.WPF.View
{
    /// <summary>
    /// SETTINGS設定を溜めるクラス
    /// </summary>
    internal class SettingModeRunner
    {
        internal static void Run(IEnumerable<ExeParam> exeParams)
        {
            AppSettingHandler.SetConfigurations(new List<ExeParam>(exeParams));
            NativeMethods.AttachConsole(-1);
            System.Console.WriteLine(AppSettingHandler.ConvertConfigurationsToString());
            Application.Current.Shutdown();
        }
    }
}
