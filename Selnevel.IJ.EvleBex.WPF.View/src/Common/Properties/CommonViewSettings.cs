/*
 * Exposes the host-set language ID, falling back to "1033" while Settings or its value is null.
 */
namespace Selnevel.IJ.Common.View.Properties
{
    public static class CommonViewSettings
    {
        public static ICommonViewSettings Settings { get; set; }

        public static string ExeLangID => Settings?.ExeLangID ?? "1033";
    }
}
