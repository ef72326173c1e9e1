namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// 　IP検索種別
    /// </summary>
    public enum IPSearchType
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty = 0,

        /// <summary>
        /// IPv4
        /// </summary>
        IPv4 = 1,

        /// <summary>
        /// IPv6
        /// </summary>
        IPv6 = 2,

        /// <summary>
        /// ホスト名
        /// </summary>
        Hostname = 3,

        // Names the use cases and statistics use for the same values.
        None = Empty,
        none = Empty,
        hostname = Hostname,
        ipv4 = IPv4,
        ipv6 = IPv6,
        Host = Hostname,
        Ipv4 = IPv4,
        Ipv6 = IPv6
    }
}
