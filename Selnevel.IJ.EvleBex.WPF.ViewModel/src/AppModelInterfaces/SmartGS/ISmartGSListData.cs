namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces.SmartGS
{
    /// <summary>
    /// プリンター情報一覧表示
    /// </summary>
    public interface ISmartGSListData
    {
        /// <summary>
        /// プリンター情報
        /// </summary>
        string Param { get; set; }

        /// <summary>
        /// プリンター説明
        /// </summary>
        string Title { get; set; }

    }
}
