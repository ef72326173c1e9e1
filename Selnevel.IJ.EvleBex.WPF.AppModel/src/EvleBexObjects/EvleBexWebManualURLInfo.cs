/*
 * An immutable pair of a manual type and its web manual URL, both set once in the constructor. T
 * must be a value type, and the URL is stored exactly as given, null included.
 */
using Selnevel.IJ.EvleBex.WPF.ViewModel.AppModelInterfaces;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.EvleBexObjects
{
    /// <summary>
    /// Webマニュアルモデルリソース情報
    /// </summary>
    /// <typeparam name="T">機種リソース情報でしているenumを継承したクラス</typeparam>
    public class EvleBexWebManualURLInfo<T> : IMSetupWebManualURLInfo<T>
        where T : struct
    {
        /// <summary>
        /// 機種リソース情報の初期化
        /// </summary>
        public EvleBexWebManualURLInfo(T manualType, string url)
        {
            this.ManualType = manualType;
            this.Url = url;
        }

        /// <summary>
        /// マニュアル種別
        /// </summary>
        public T ManualType
        {
            get;
        }

        /// <summary>
        /// WebマニュアルURL
        /// </summary>
        public string Url
        {
            get;
        }
    }
}
