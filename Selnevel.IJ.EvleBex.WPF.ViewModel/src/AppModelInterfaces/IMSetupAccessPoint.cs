using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// View of one access point in which EnteredPassword is the only writable member.
    /// GetAccessPoint returns the model-layer access point typed as object, so a caller must cast
    /// it before using model members.
    /// </summary>
    public interface IMSetupAccessPoint
    {
        /// <summary>
        /// SSID
        /// </summary>
        string Ssid { get; }

        /// <summary>
        /// MACアドレス
        /// </summary>
        string MacAddress { get; }

        /// <summary>
        /// パスワード認証方式
        /// </summary>
        ApPassAuth Authentication { get; }

        /// <summary>
        /// 電波強度番号
        /// </summary>
        int SignalLevel { get; }

        /// <summary>
        /// 電波強度
        /// </summary>
        RadioAntennaLevel AntennaLevel { get; }


        /// <summary>
        /// 入力パスワード
        /// </summary>
        string EnteredPassword { get; set; }

        /// <summary>
        /// モデル層アクセスポイント情報取得
        /// </summary>
        /// <returns></returns>
        object GetAccessPoint();

    }
}
