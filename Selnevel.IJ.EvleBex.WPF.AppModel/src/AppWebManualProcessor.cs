/*
 * Builds help-page URLs from lookup tables of FNC and CHA codes. Each public overload looks the
 * manual type up in one table and returns an empty string if it is absent; otherwise a private
 * builder assembles the query. The builders nest: the device variant extends the basic one, the
 * error variant extends the device one, and the serial redirect variant extends the first redirect
 * one, so each adds parameters to the end of a shorter URL. Language comes from ExeLangID, and
 * region comes from the pdr argument or the current culture.
 */
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using static Selnevel.IJ.EvleBex.WPF.AppModel.Properties.AppModelDictionaries;
using static Selnevel.IJ.EvleBex.WPF.AppModel.Properties.AppModelSettings;
using Selnevel.IJ.EvleBex.WPF.ViewModel.UseCaseViewModels.Post;

namespace Selnevel.IJ.EvleBex.WPF.AppModel
{
	public static class AppWebManualProcessor
	{
		// Webマニュアル Standard FNCパラメータ (MAC側で定義されているFNC名と文字列が違う場合は修正してください)
		internal static IReadOnlyDictionary<WebManualType, string> FNCParamDictionary { get; } = new Dictionary<WebManualType, string>()
		{
			{ WebManualType.OptOut          , "MTSU_OPTOUT"                 },
			{ WebManualType.Unsupported     , "MTSU_UNSUPPORTED"            },
			{ WebManualType.SmartGSAbortWGS , "MTSU_SGS_FAILED_WGS"         },
			{ WebManualType.LcdNotDisplayed , "MTSU_POWER"                  }
		};

		// Webマニュアル deviceID付きのFNCパラメータ (MAC側で定義されているFNC名と文字列が違う場合は修正してください)
		internal static IReadOnlyDictionary<WebManualType, string> FNCDeviceParamDictionary { get; } = new Dictionary<WebManualType, string>()
		{
			{ WebManualType.InterfaceHelp           , "MTSU_IFHELP"           },
			{ WebManualType.Usb                     , "MTSU_USB"              },
			{ WebManualType.TroubleshootCableless   , "MTSU_TRL_CABLELESS"    },
			{ WebManualType.TroubleshootWlan        , "MTSU_TRL_WLAN"         },
			{ WebManualType.TroubleshootWired       , "MTSU_TRL_WIRED"        },
			{ WebManualType.RemoteUIPassword        , "MTSU_RUI_PASS"         },
			{ WebManualType.IpAddress               , "MTSU_IPADDR"           },
			{ WebManualType.IpAddressError          , "MTSU_IPADDR_ERR"       },
			{ WebManualType.NetworkTroubleshooting  , "MTSU_NTR"              },
			{ WebManualType.Uf2Desktop              , "MTSU_UF2_DESKTOP"      },
			{ WebManualType.ManualStartMenu         , "MTSU_MANUAL_STARTMENU" },
			{ WebManualType.Uf2Menu                 , "MTSU_UF2_MENU"         },
			{ WebManualType.Uf2Download             , "MTSU_UF2_DL"           }
		};

		// Webマニュアル Error Code/PDR付きのFNCパラメータ (MAC側で定義されているFNC名と文字列が違う場合は修正してください)
		internal static IReadOnlyDictionary<WebManualType, string> FNCErrorParamDictionary { get; } = new Dictionary<WebManualType, string>()
		{
			{ WebManualType.SmartGSAbortErrorCode , "MTSU_SGS_FAILED_ERR"   },
			{ WebManualType.ErrorCode             , "MTSU_ERR"              }
		};
		// Webマニュアルリダイレクト用パラメータ (MAC側で定義されているCHA名と文字列が違う場合は修正してください)
		internal static IReadOnlyDictionary<WebManualRedirectType, string> CHAParamDictionary { get; } = new Dictionary<WebManualRedirectType, string>()
		{
			{ WebManualRedirectType.ExitOnline , "UF2_EXIT_ONLINE"  },
			{ WebManualRedirectType.ExApp      , "UF2_EXIT_EISR"    }
		};
		// CTNparam指定が必要なFNC
		internal static IReadOnlyDictionary<string, string> CTNParamDictionary { get; } = new Dictionary<string, string>()
		{
			{ "MTSU_NTR", "NTR%2Fntr_t_01_r.html" }
		};

		// FNC値保存用：無効値
		private static readonly string FncDefault = "MTSU_XXX";
		// FNC値保存用：リダイレクト用無効値
		private static readonly string ChaDefault = "MTSU_XXX";
		// Webマニュアル URLフォーマット作成用パラメータ
		private static readonly string BaseURL_RD = "https://redirect-service.example/rd.cgi?";
		// Webマニュアル URLフォーマット作成用パラメータ
		private static readonly string BaseURL_RD2 = "https://redirect-service.example/rd2.cgi?";

		// URLフォーマット作成用パラメータ：無効値
		private static readonly string DummyURL = "https://manual-start.example";
		// URLフォーマット作成用パラメータ(CHA値)
		private static readonly string FncforRedirectServer = "MTSU_WM";

		// URLフォーマット作成用パラメータ：デフォルト値
		private static readonly string DeviceDefault = "Unknown";
		/// <summary>
		/// These are the fallbacks used when the serial, language or region cannot be found.
		/// ContentsVer is always sent as CTV.
		/// </summary>
		private static readonly string SerialDefault = "Unknown";
		private static readonly string LangDefault = "EN";
		private static readonly string ResDefault = "america";
		private static readonly string ContentsVer = "1.0";

		// Web manual URLフォーマット作成用パラメータ(セパレータ)
		private static readonly string ParamSep = "&";
		/// <summary>
		/// Placed as a bare parameter in the middle of every redirect URL, between its two groups
		/// of parameters.
		/// </summary>
		private static readonly string RedirectParamSep = "CNM_SEP=0";

		/// <summary>
		/// webマニュアルURL作成(カテゴリー5用)
		/// </summary>
		/// <param name="manualType">モデルから渡されるマニュアルのタイプ</param>
		/// <returns>作成したURL</returns>
		public static string CreateWebManualUrl(WebManualType manualType)
		{
			string fnc;
			// Only FNCParamDictionary is searched, so a type listed only in another table also
			// yields an empty string here.
			if (!GetParam(manualType, FNCParamDictionary, out fnc))
			{
				return string.Empty;
			}

			return CreateUrl(fnc);
		}

		/// <summary>
		/// webマニュアルURL作成(カテゴリー1用：機種情報付き)
		/// </summary>
		/// <param name="manualType">モデルから渡されるマニュアルのタイプ</param>
		/// <param name="deviceID">モデルから渡されたDeviceID</param>
		public static string CreateWebManualUrl(WebManualType manualType, string deviceID)
		{
			string baseFnc;
			// Types from FNCParamDictionary or FNCErrorParamDictionary are not in this table and
			// give an empty string.
			if (!GetParam(manualType, FNCDeviceParamDictionary, out baseFnc))
			{
				return string.Empty;
			}

			return CreateUrl(baseFnc, deviceID);
		}

		/// <summary>
		/// webマニュアルURL作成(カテゴリー2用：エラー情報付き)
		/// </summary>
		/// <param name="manualType">モデルから渡されるマニュアルのタイプ</param>
		/// <param name="deviceID">モデルから渡されたDeviceID</param>
		/// <param name="pdr">モデルから渡されたPDR</param>
		/// <param name="error">エラーコード</param>
		public static string CreateWebManualUrl(WebManualType manualType, string deviceID, string pdr, string error)
		{
			string fnc;
			if (!GetParam(manualType, FNCErrorParamDictionary, out fnc))
			{
				return string.Empty;
			}

			return CreateUrl(fnc, deviceID, pdr, error);
		}

		/// <summary>
		/// webマニュアルURL作成(リダイレクト用カテゴリー1)
		/// </summary>
		/// <param name="manualType">モデルから渡されるマニュアルのタイプ</param>
		/// <param name="deviceID">モデルから渡されたDeviceID</param>
		/// <param name="pdr">モデルから渡されたPDR</param>
		/// <returns>作成したURL</returns>
		public static string CreateWebManualUrl(WebManualRedirectType manualType, string deviceID, string pdr)
		{
			string cha;
			if (!GetParam(manualType, CHAParamDictionary, out cha))
			{
				return string.Empty;
			}

			return CreateUrlForRD(cha, deviceID, pdr);
		}

		/// <summary>
		/// webマニュアルURL作成(リダイレクト用カテゴリー2)
		/// </summary>
		/// <param name="manualType">モデルから渡されるマニュアルのタイプ</param>
		/// <param name="deviceID">モデルから渡されたDeviceID</param>
		/// <param name="pdr">モデルから渡されたPDR</param>
		/// <param name="serialNumber">モデルから渡されたシリアルNo</param>
		/// <returns>作成したURL</returns>
		public static string CreateWebManualUrl(WebManualRedirectType manualType, string deviceID, string pdr, string serialNumber)
		{
			string cha;
			// Both redirect overloads share CHAParamDictionary; the serial number only adds a PSE
			// parameter.
			if (!GetParam(manualType, CHAParamDictionary, out cha))
			{
				return string.Empty;
			}

			return CreateUrlForRD(cha, deviceID, pdr, serialNumber);
		}

		#region private method. webマニュアルURL作成
		/// <summary>
		/// URL作成サブ関数(カテゴリー5)
		/// </summary>
		private static string CreateUrl(string fnc)
		{
			// Returns DummyURL, not a query, for the placeholder code. Unknown types never get
			// here, because the public overloads return an empty string first.
			if (FncDefault.Equals(fnc)) // fncの初期値はFNCDefaultとなっており、値が入っていないとき呼ばれる。
			{
				return DummyURL;
			}

			// For OptOut, with a language ID missing from ISOAndLCIDCorrespondenceDictionary, this
			// gives BaseURL_RD2 followed by FNC=MTSU_OPTOUT&OSV=W&CTV=1.0&LNG=EN.
			var url = (BaseURL_RD2 + "FNC=" + fnc)
				+ ParamSep + "OSV=W"
				+ ParamSep + "CTV=" + ContentsVer
				+ ParamSep + "LNG=" + GetISOLangID();

			return url;
		}

		/// <summary>
		/// URL作成サブ関数(カテゴリー1)
		/// </summary>
		private static string CreateUrl(string fnc, string deviceID)
		{
			if (FncDefault.Equals(fnc)) // fncの初期値はFNCDefaultとなっており、値が入っていないとき呼ばれる。
			{
				return DummyURL;
			}

			string url;
			// Reuses the basic URL, so DEV, and CTN when it applies, come after LNG.
			url = CreateUrl(fnc);
			url = url + ParamSep + "DEV=" + GetEncodeDeviceID(deviceID);

			// 動画コンテンツのマニュアルを開く時だけ、CTNパラメータを設定する
			string ctnParam;
			// Keyed by the FNC string, not the manual type. Only MTSU_NTR (NetworkTroubleshooting)
			// is listed, and its value is appended as it is, already percent-encoded.
			if (CTNParamDictionary.TryGetValue(fnc, out ctnParam))
			{
				url = url + ParamSep + "CTN=" + ctnParam;
			}

			return url;
		}

		/// <summary>
		/// URL作成サブ関数(カテゴリー2)
		/// </summary>
		private static string CreateUrl(string fnc, string deviceID, string pdr, string err)
		{

			if (FncDefault.Equals(fnc))
			{ // fncの初期値はFNCDefaultとなっており、値が入っていないとき呼ばれる。
				return DummyURL;
			}

			// For ErrorCode this yields FNC=MTSU_ERR&OSV=W&CTV=1.0&LNG=..&DEV=..&PDR=..&ERR=...
			// pdr and err are inserted without encoding or defaults, so a null becomes an empty
			// value.
			var url = CreateUrl(fnc, deviceID)
				+ ParamSep + "PDR=" + pdr
				+ ParamSep + "ERR=" + err;

			return url;
		}

		/// <summary>
		/// URL作成サブ関数(リダイレクト用カテゴリー1)
		/// </summary>
		private static string CreateUrlForRD(string cha, string deviceID, string pdr)
		{
			if (ChaDefault.Equals(cha))
			{// chaの初期値はChaDefaultとなっており、値が入っていないとき呼ばれる。
				return DummyURL;
			}

			// The FNC here is always FncforRedirectServer, and the help type travels in CHA. After
			// the RedirectParamSep marker, OSV, DEV and LNG are sent a second time together with
			// CTV, so each of those three appears twice in the query.
			var url = (BaseURL_RD + "FNC=" + FncforRedirectServer)
				+ ParamSep + "CHA=" + cha
				+ ParamSep + "RES=" + GetRESforRedirctServer(pdr)
				+ ParamSep + "LNG=" + GetISOLangID()
				+ ParamSep + "DEV=" + GetEncodeDeviceID(deviceID)
				+ ParamSep + "OSV=W"
				+ ParamSep + "ARA=" + GetCountryforRedirctServer()
				+ ParamSep + RedirectParamSep
				+ ParamSep + "OSV=W"
				+ ParamSep + "DEV=" + GetEncodeDeviceID(deviceID)
				+ ParamSep + "CTV=" + ContentsVer
				+ ParamSep + "LNG=" + GetISOLangID();

			return url;
		}

		/// <summary>
		/// URL作成サブ関数(リダイレクト用カテゴリー2)
		/// </summary>
		private static string CreateUrlForRD(string cha, string deviceID, string pdr, string serialNumber)
		{
			if (ChaDefault.Equals(cha))
			{// chaの初期値はChaDefaultとなっており、値が入っていないとき呼ばれる。
				return DummyURL;
			}

			// PSE goes last, after the complete first-category redirect URL.
			var url = CreateUrlForRD(cha, deviceID, pdr) + ParamSep + "PSE=" + GetEncodeSerialNumber(serialNumber);

			return url;
		}

		private static bool GetParam(WebManualType manualType,
		IReadOnlyDictionary<WebManualType, string> fncTable, out string fnc)
		{
			// Sets the out value first so every return path leaves it assigned; on a miss the
			// caller sees an empty string.
			fnc = string.Empty;

			// A null table counts as a miss rather than raising an exception.
			if (fncTable == null)
			{
				return false;
			}
			string funcValue;
			if (fncTable.TryGetValue(manualType, out funcValue))
			{
				fnc = funcValue;
				return true;
			}

			return false;
		}

		private static bool GetParam(WebManualRedirectType manualType,
		   IReadOnlyDictionary<WebManualRedirectType, string> fncTable, out string fnc)
		{
			// Same lookup as the WebManualType overload, applied to the redirect table.
			fnc = string.Empty;

			if (fncTable == null)
			{
				return false;
			}
			string funcValue;
			if (fncTable.TryGetValue(manualType, out funcValue))
			{
				fnc = funcValue;
				return true;
			}

			return false;
		}
		private static string GetISOLangID()
		{
			string l;
			// ExeLangID is mapped to an ISO code; any ID without an entry falls back to EN.
			if (ISOAndLCIDCorrespondenceDictionary.TryGetValue(ExeLangID, out l))
			{
				return l;
			}
			return LangDefault;
		}

		/// <summary>
		/// 地域情報を取得(リダイレクトサーバ用)
		/// </summary>
		private static string GetRESforRedirctServer(string pdr)
		{
			// A non-empty pdr is returned unchanged, and the culture is not consulted.
			if (!String.IsNullOrEmpty(pdr))
			{
				return pdr;
			}
			// Otherwise the current culture's three-letter region code is compared with the
			// RegidenceDictionary keys.
			string country = new System.Globalization.RegionInfo(System.Globalization.CultureInfo.CurrentCulture.Name).ThreeLetterISORegionName;
			string retResid = ResDefault;
			// retResid keeps ResDefault unless a key equals the region code.
			foreach (var residPair in RegidenceDictionary)
			{
				if (residPair.Key == country)
				{
					retResid = residPair.Value;
				}
			}
			return retResid; // 見つからなかったら、america
		}

		private static string GetCountryforRedirctServer()
		{
			// Unlike RES, ARA always comes from the current culture and uses the two-letter code,
			// so pdr has no effect on it.
			return new System.Globalization.RegionInfo(System.Globalization.CultureInfo.CurrentCulture.Name).TwoLetterISORegionName;
		}

		/// <summary>
		/// DeviceIdのエンコード
		/// </summary>
		private static string GetEncodeDeviceID(string deviceID)
		{

			// Null or empty IDs become Unknown, so DEV always has a value.
			if (string.IsNullOrEmpty(deviceID))
			{
				return DeviceDefault;
			}
			else
			{
				// Only spaces are changed: an ID of "AB 12" is sent as AB+12, and other characters
				// pass through unchanged.
				return deviceID.Replace(" ", "+");
			}
		}

		/// <summary>
		/// シリアル番号のエンコード
		/// </summary>
		private static string GetEncodeSerialNumber(string serial)
		{
			// Same rule as GetEncodeDeviceID, giving PSE=Unknown for a missing serial.
			if (string.IsNullOrEmpty(serial))
			{
				return SerialDefault;
			}
			else
			{
				return serial.Replace(" ", "+");
			}
		}

		#endregion
	}
}
