/*
 * Host-supplied settings that CommonViewSettings reads for the executing language ID.
 */
namespace Selnevel.IJ.Common.View.Properties
{
    public interface ICommonViewSettings
    {
        /// <summary>
        /// 実行言語ID
        /// </summary>
        string ExeLangID { get; set; }
    }
}
