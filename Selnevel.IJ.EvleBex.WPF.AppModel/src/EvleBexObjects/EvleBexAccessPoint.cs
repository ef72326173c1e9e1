/*
 * Wraps a core access point for the view model. The constructor copies the SSID, MAC address and
 * signal level once and derives a simplified authentication kind and an antenna level from them,
 * so later changes to the wrapped object do not show in these properties. EnteredPassword is the
 * one value that flows back, because it is written both here and to the core object.
 * GetAccessPoint hands the wrapped object back to code that needs the core type.
 */
using System;
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexObjects
{
    /// <summary>
    /// EvlebexAccessPoint
    /// </summary>
    public class EvleBexAccessPoint : IMSetupAccessPoint
    {
        /// <summary>
        /// CoreのAccessPoint
        /// </summary>
        private readonly IAccessPoint accessPoint;

        /// <summary>
        /// UIで入力されたパスワード
        /// </summary>
        private string enteredPassword;

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="accessPoint">CoreのAccessPoint</param>
        public EvleBexAccessPoint(IAccessPoint accessPoint)
        {
            // A null core access point is rejected here, before any property is read from it.
            this.accessPoint = accessPoint ?? throw new ArgumentNullException(nameof(accessPoint));

            this.Ssid = this.accessPoint.Ssid;

            this.MacAddress = this.accessPoint.MacAddress;

            // Converted once here; see ConvertToAuthentication for how the modes are grouped.
            this.Authentication = this.ConvertToAuthentication(this.accessPoint.Authentication);

            this.SignalLevel = this.accessPoint.SignalLevel;

            // Derived from the copied SignalLevel, so this must come after that assignment.
            this.AntennaLevel = this.ConvertToAntennaLevel(this.SignalLevel);
        }

        /// <summary>
        /// アクセスポイントSSID
        /// </summary>
        public string Ssid
        {
            get;
        }

        /// <summary>
        /// MACアドレス
        /// </summary>
        public string MacAddress
        {
            get;
        }

        /// <summary>
        /// 認証方式
        /// </summary>
        public ApPassAuth Authentication
        {
            get;
        }

        /// <summary>
        /// 電波強度
        /// </summary>
        public int SignalLevel
        {
            get;
        }

        /// <summary>
        /// 電波表示
        /// </summary>
        public RadioAntennaLevel AntennaLevel
        {
            get;
        }

        /// <summary>
        /// ユーザが入力したパスワード
        /// </summary>
        public string EnteredPassword
        {
            get => this.enteredPassword;
            set
            {
                // Stores the password locally and forwards the same value to the core access
                // point, keeping the two in step. The getter reads only the local copy.
                this.enteredPassword = value;
                this.accessPoint.EnteredPassword = value;
            }
        }

        /// <summary>
        /// AccessPointの取得
        /// </summary>
        /// <returns>AccessPointオブジェクト</returns>
        public object GetAccessPoint()
        {
            // Returned as object, so callers cast it back to the core access point type before
            // using it.
            return this.accessPoint;
        }

        /// <summary>
        /// センターのenumをアプリのenumに変換
        /// </summary>
        /// <param name="authentication">センターのenum</param>
        /// <returns>アプリのenum</returns>
        private ApPassAuth ConvertToAuthentication(ApPassAuthentication authentication)
        {
            // Collapses the detailed modes into three groups. Every WPA, WPA2 and WPA/WPA2 mixed
            // mode, EAP or PSK, maps to WpaWpa2. The WPA3 modes map to Wpa3, and the WPA2/WPA3
            // mixed modes map to Wpa2Wpa3. Any value not listed maps to None.
            switch (authentication)
            {
                case ApPassAuthentication.WpaEap:
                case ApPassAuthentication.WpaPsk:
                case ApPassAuthentication.Wpa2Eap:
                case ApPassAuthentication.Wpa2Psk:
                case ApPassAuthentication.WpaWpa2mixEap:
                case ApPassAuthentication.WpaWpa2mixPsk:
                    return ApPassAuth.WpaWpa2;
                case ApPassAuthentication.Wpa3Eap:
                case ApPassAuthentication.Wpa3192Eap:
                case ApPassAuthentication.Wpa3Sae:
                    return ApPassAuth.Wpa3;
                case ApPassAuthentication.Wpa2Wpa3mixEap:
                case ApPassAuthentication.Wpa2Wpa3mixPsk:
                    return ApPassAuth.Wpa2Wpa3;
                default:
                    return ApPassAuth.None;
            }
        }

        /// <summary>
        /// 電波強度を電波強度レベルに変換します
        /// </summary>
        /// <param name="radioIntensity">電波強度</param>
        /// <returns>電波強度レベル</returns>
        private RadioAntennaLevel ConvertToAntennaLevel(int radioIntensity)
        {
            // At the boundaries, a level equal to RadioAntennaLevelLow is Low and one equal to
            // RadioAntennaLevelHigh is Middle. Only values strictly above RadioAntennaLevelHigh
            // are High.
            if (radioIntensity <= ViewModelSettings.RadioAntennaLevelLow)
            {
                return RadioAntennaLevel.Low;
            }
            else if (radioIntensity > ViewModelSettings.RadioAntennaLevelHigh)
            {
                return RadioAntennaLevel.High;
            }
            else
            {
                return RadioAntennaLevel.Middle;
            }
        }
    }
}
