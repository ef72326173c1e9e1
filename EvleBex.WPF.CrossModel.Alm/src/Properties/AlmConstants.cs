namespace EvleBex.WPF.CrossModel.Alm.Properties
{
    /// <summary>
    /// ALM送信の為の定数を定義
    /// </summary>
    public static class AlmConstants
    {
        /// <summary>
        /// ALM送信を実施
        /// </summary>
        public static readonly string ALMMODE_DEFAULT = "DEFAULT";

        /// <summary>
        /// ALM送信は行わず、ALMログファイルのみ出力
        /// </summary>
        public static readonly string ALMMODE_FILE = "FILE";

        /// <summary>
        /// ALM送信を未同意でも実施
        /// </summary>
        public static readonly string ALMMODE_FILE_FORCE = "FILE_FORCE";

        /// <summary>
        /// ALM送信は行わず、ALMログファイルも出力しない
        /// </summary>
        public static readonly string ALMMODE_NONE = "NONE";
    }
}
