namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    /// <summary>
    /// The printer info inteface
    /// </summary>
    public interface IFixedPrinterStatusInfo
    {
        /// <summary>
        /// Gets or sets device ID
        /// </summary>
        string DeviceID { get; set; }

        /// <summary>
        /// Gets or sets Pdr
        /// </summary>
        string Pdr { get; set; }
    }
}
