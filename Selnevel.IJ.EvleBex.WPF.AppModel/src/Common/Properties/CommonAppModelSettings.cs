/*
 * Exposes the host-set app-model settings.
 */
namespace Selnevel.IJ.Common.AppModel.Properties
{
    public static class CommonAppModelSettings
    {
        public static ICommonAppModelSettings Settings { get; set; }

        /// <summary>
        /// Reads Settings on each access and gives null, not an exception, while Settings is unset.
        /// </summary>
        public static string ExeLangID => Settings?.ExeLangID;
    }
}
