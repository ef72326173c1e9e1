namespace Selnevel.IJ.EvleBex.WPF.AppModel.CoreHandlers
{
    /// <summary>
    /// OSバージョンのチェック用のクラス
    /// </summary>
    internal class OSInfoForCheck
    {
        /// <summary>
        /// OSメジャーバージョン情報
        /// </summary>
        internal int OSMajor
        {
            get;
            set;
        }

        /// <summary>
        /// OSマイナーバージョン情報
        /// </summary>
        internal int OSMinor
        {
            get;
            set;
        }

        /// <summary>
        /// SPバージョン情報
        /// </summary>
        internal string SPVer
        {
            // Not set by ParseOSInfo; the stop flag is derived from SpVer into IsStopOS instead.
            get;
            set;
        } = "0";

        /// <summary>
        /// アーキテクチャー情報
        /// </summary>
        internal int Arch
        {
            get;
            set;
        }

        /// <summary>
        /// 開発停止OS
        /// </summary>
        internal bool IsStopOS
        {
            // True when the source SpVer ends in "S". It only affects entries older than the
            // running OS.
            get;
            set;
        }
    }
}
