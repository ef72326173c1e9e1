/*
 * Host-supplied settings that CommonAppModelSettings reads for the app model.
 */
namespace Selnevel.IJ.Common.AppModel.Properties
{
    public interface ICommonAppModelSettings
    {
        /// <summary>
        /// 起動時の言語ID.
        /// </summary>
        string ExeLangID { get; set; }
    }
}
