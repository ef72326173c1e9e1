/*
 * Fixed lookup data of the app model: the Windows language ID (LCID, decimal text) of each UI
 * language the application offers, to its ISO 639-1 two-letter language code in capitals.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Common.AppModel.Properties
{
    public static class CommonAppModelDictionaries
    {
        /// <summary>
        /// LCID (ex "1033") to ISO language code (ex "EN"). Both Chinese LCIDs give ZH; the
        /// sub-language is told apart by the LCID itself where it matters.
        /// </summary>
        public static IReadOnlyDictionary<string, string> ISOAndLCIDCorrespondenceDictionary { get; }
            = new Dictionary<string, string>
            {
                ["1041"] = "JA",
                ["1033"] = "EN",
                ["1036"] = "FR",
                ["1031"] = "DE",
                ["1040"] = "IT",
                ["3082"] = "ES",
                ["1046"] = "PT",
                ["1043"] = "NL",
                ["1030"] = "DA",
                ["1044"] = "NB",
                ["1053"] = "SV",
                ["1035"] = "FI",
                ["1032"] = "EL",
                ["1045"] = "PL",
                ["1029"] = "CS",
                ["1049"] = "RU",
                ["1038"] = "HU",
                ["1055"] = "TR",
                ["1025"] = "AR",
                ["1050"] = "HR",
                ["1061"] = "ET",
                ["1062"] = "LV",
                ["1063"] = "LT",
                ["1060"] = "SL",
                ["1058"] = "UK",
                ["1051"] = "SK",
                ["1048"] = "RO",
                ["1026"] = "BG",
                ["2052"] = "ZH",
                ["1028"] = "ZH",
                ["1042"] = "KO",
                ["1054"] = "TH",
                ["1057"] = "ID",
                ["1066"] = "VI",
            };
    }
}
