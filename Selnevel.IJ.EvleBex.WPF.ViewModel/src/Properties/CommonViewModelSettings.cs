/*
 * Exposes the host-set view-model settings, falling back to the AppSettings defaults while Settings
 * is null.
 */
using System.Globalization;

namespace Selnevel.IJ.Common.ViewModel.Properties
{
    public static class CommonViewModelSettings
    {
        public static ICommonViewModelSettings Settings { get; set; }

        public static string ExeLangCultureID => Settings?.ExeLangCultureID ?? CultureInfo.CurrentCulture.Name;

        public static string ExeResidence => Settings?.ExeResidence;

        public static int WaitTimeForAutoNavigated => Settings?.WaitTimeForAutoNavigated ?? 1500;
    }
}
