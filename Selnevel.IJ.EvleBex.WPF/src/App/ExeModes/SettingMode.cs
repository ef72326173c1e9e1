/*
 * Prints the launch configuration and exits. The parameters are stored as configurations, and the
 * process attaches to its parent's console (-1) so output reaches it. Shutdown is then requested.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Selnevel.IJ.EvleBex.WPF.App.Properties;

namespace Selnevel.IJ.EvleBex.WPF.App.ExeModes
{
    internal class SettingMode : EvleBexExeModeBase
    {
        protected override void Run(List<EvleBexExeParam> exeParamList)
        {
            AppSettingHandler.SetConfigurations(exeParamList);
            NativeMethods.AttachConsole(-1);
            Console.WriteLine(AppSettingHandler.ConvertConfigurationsToString());
            Application.Current.Shutdown();
            return;
        }
    }
}
