/*
 * Stand-in for the two installers that the download delivers and the core starts through the
 * cnwwapi process call: ESP (EXSP\setup.exe, started by AppInstallService.InstallESP) and EIR
 * (EIR_\Setup.exe, AppInstallService.InstallEIR), and for the installed EIR program that
 * AppExecuteService runs. A download package carries this program under the installer's name and
 * the ALM library stand-in (libijplm.so, built by stubs/build.sh) beside it. It writes what the
 * program reads back, to HKEY_LOCAL_MACHINE:
 *   "<AppInstall key>" -B | -P    ESP (-B: ALM sending agreed): LIBRARY under
 *                                 SOFTWARE\Selnevel\IJ\ESP names the ALM library beside it
 *   "<AppInstall key>" -SILENT_C  EIR: EXEPATH under SOFTWARE\Selnevel\IJ\EIR names this program
 *   both                          IsSuccess and IsNeedReboot (DWORD) under the AppInstall key,
 *                                 which the program created with the installer's values
 *   <first> -REG2 | -OB <device> <printer> <language> <key>   the installed EIR's run: it ends
 * As a 32-bit installer on 64-bit Windows, its SOFTWARE keys land under SOFTWARE\Wow6432Node.
 * The installed files stay where the package was unpacked; nothing is sent anywhere.
 */
namespace Selnevel.IJ.Setup.Stubs
{
    using System;
    using System.IO;
    using Microsoft.Win32;

    /// <summary>
    /// ESP / EIR インストーラの代替
    /// </summary>
    internal static class Installer
    {
        private static int Main(string[] args)
        {
            if (args.Length == 2 && (args[1] == "-B" || args[1] == "-P" || args[1] == "-SILENT_C"))
            {
                return Install(args[0], args[1] == "-SILENT_C") ? 0 : 1;
            }

            // The installed EIR's silent registration (-REG2) or browser start (-OB): the program
            // reads nothing back from it but its end.
            return args.Length == 6 && (args[1] == "-REG2" || args[1] == "-OB") ? 0 : 2;
        }

        private static bool Install(string appInstallKey, bool isEir)
        {
            var self = typeof(Installer).Assembly.Location;
            var installed = isEir ? self : Path.Combine(Path.GetDirectoryName(self), "libijplm.so");
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (var resultKey = baseKey.OpenSubKey(Redirected(appInstallKey), true))
            {
                if (resultKey == null)
                {
                    return false;
                }

                var isSuccess = File.Exists(installed);
                if (isSuccess)
                {
                    using (var appKey = baseKey.CreateSubKey(Redirected(isEir ? @"SOFTWARE\Selnevel\IJ\EIR" : @"SOFTWARE\Selnevel\IJ\ESP")))
                    {
                        appKey.SetValue(isEir ? "EXEPATH" : "LIBRARY", installed, RegistryValueKind.String);
                    }
                }

                resultKey.SetValue("IsSuccess", isSuccess ? 1 : 0, RegistryValueKind.DWord);
                resultKey.SetValue("IsNeedReboot", 0, RegistryValueKind.DWord);
                return isSuccess;
            }
        }

        /// <summary>WOW64 のレジストリリダイレクト (32ビットのインストーラが書く SOFTWARE 以下)</summary>
        private static string Redirected(string key)
        {
            const string Software = @"SOFTWARE\";
            return Environment.Is64BitOperatingSystem && key.StartsWith(Software, StringComparison.OrdinalIgnoreCase)
                && !key.StartsWith(Software + @"Wow6432Node\", StringComparison.OrdinalIgnoreCase)
                ? Software + @"Wow6432Node\" + key.Substring(Software.Length)
                : key;
        }
    }
}
