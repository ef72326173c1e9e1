namespace Selnevel.IJ.EvleBex.WPF.ViewModel.Properties
{
    /// <summary>
    /// Webマニュアル用リダイレクト用コード
    /// </summary>
    public enum WebManualRedirectType
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty = 0,

        /// <summary>
        /// WEB_プリンターの使いかた
        /// </summary>
        WEB_LearnMorePrinter = 1,

        /// <summary>
        /// WEB_プリンターの使いかた(eIS経由)
        /// </summary>
        WEB_LearnMorePrinterViaEISR = 2,

        /// <summary>
        /// WEB_Printer Dashboard
        /// </summary>
        WEB_DashBoard = 3,

        /// <summary>
        /// WEB_Printer Dashboard
        /// </summary>
        WEB_DashBoardViaEISR = 4
    }
}
