/*
 * Host-supplied settings that UtilitySettings reads for the executing language ID.
 */
namespace Selnevel.IJ.Common.Utility.Properties
{
    public interface IUtilitySettings
    {
		/// <summary>
		/// 実行言語ID
		/// </summary>
		string ExeLangID { get; set; }
	}
}
