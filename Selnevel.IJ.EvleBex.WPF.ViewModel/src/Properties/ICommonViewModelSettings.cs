/*
 * Host-supplied settings that CommonViewModelSettings reads for the screens.
 */
namespace Selnevel.IJ.Common.ViewModel.Properties
{
    public interface ICommonViewModelSettings
    {
        /// <summary>
        /// 起動時の言語culture-(ex en-US)
        /// </summary>
        string ExeLangCultureID { get; set; }

        /// <summary>
        /// 起動時の国.
        /// </summary>
        string ExeResidence { get; set; }

        /// <summary>
        /// 次画面への自動遷移における待機時間. (ミリ秒)
        /// </summary>
        int WaitTimeForAutoNavigated { get; set; }
    }
}
