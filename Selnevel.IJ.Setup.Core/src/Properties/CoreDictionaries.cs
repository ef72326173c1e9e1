namespace Selnevel.IJ.Setup.Core.Properties
{
    using System.Collections.Generic;

    /// <summary>
    /// コア層の辞書
    /// </summary>
    public static class CoreDictionaries
    {
        /// <summary>
        /// IEEE-1284 デバイスIDのタグ文字列
        /// </summary>
        public static IReadOnlyList<KeyValuePair<DeviceIDTagType, string>> DeviceIDTagDictionary { get; } = new List<KeyValuePair<DeviceIDTagType, string>>
        {
            new KeyValuePair<DeviceIDTagType, string>(DeviceIDTagType.MDL, "MDL:"),
            new KeyValuePair<DeviceIDTagType, string>(DeviceIDTagType.PSE, "PSE:"),
            new KeyValuePair<DeviceIDTagType, string>(DeviceIDTagType.SOJ, "SOJ:"),
        };

        /// <summary>
        /// OSのカルチャ名 → SmartGSでプリンタに送る言語値
        /// </summary>
        public static IReadOnlyDictionary<string, string> SmartGSLanguage { get; } = new Dictionary<string, string>
        {
            { "ja-JP", "japanese" },
            { "en-US", "english" },
            { "en-GB", "english" },
            { "fr-FR", "french" },
            { "de-DE", "german" },
            { "it-IT", "italian" },
            { "es-ES", "spanish" },
            { "nl-NL", "dutch" },
            { "pt-PT", "portuguese" },
            { "zh-CN", "simplified_chinese" },
            { "zh-TW", "traditional_chinese" },
            { "ko-KR", "korean" },
            { "ru-RU", "russian" },
        };

        /// <summary>
        /// ISO 3166 3文字の地域コード → SmartGSでプリンタに送る地域値
        /// </summary>
        public static IReadOnlyDictionary<string, string> SmartGSRegion { get; } = new Dictionary<string, string>
        {
            { "JPN", "japan" },
            { "USA", "usa" },
            { "CAN", "canada" },
            { "GBR", "uk" },
            { "FRA", "france" },
            { "DEU", "germany" },
            { "ITA", "italy" },
            { "ESP", "spain" },
            { "NLD", "netherlands" },
            { "CHN", "china" },
            { "TWN", "taiwan" },
            { "KOR", "korea" },
            { "AUS", "australia" },
        };
    }
}
