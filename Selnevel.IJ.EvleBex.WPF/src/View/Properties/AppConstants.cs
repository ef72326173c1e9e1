using System;
using System.IO;

namespace Selnevel.IJ.EvleBex.WPF.View.Properties {
	/// <summary>
	/// アプリケーション定数クラス
	/// </summary>
	internal static class AppConstants {
		#region 表示系の定数を定義しているエリア。
		/// <summary>
		/// 起動パラメータの識別子
		/// </summary>
		internal static string EXEPARAM_IDENTIFIER { get; } = "/";

		/// <summary>
		/// 通常モードでの起動パラメータ
		/// </summary>
		internal static string EXEMODE_NORMAL { get; } = "/L";

		/// <summary>
		/// オンラインオートモードでの起動パラメータ
		/// </summary>
		internal static string EXEMODE_ONLINEAUTO { get; } = "/ONLINEAUTO";

		/// <summary>
		/// キャプチャーモードでの起動パラメータ
		/// </summary>
		internal static string EXEMODE_CAPTURE { get; } = "/CAPTURE";

		/// <summary>
		/// 設定画面の起動パラメータ
		/// </summary>
		internal static string EXEMODE_SETTING { get; } = "/SETTING";

		/// <summary>
		/// デバッグ画面の起動パラメータ
		/// </summary>
		internal static string EXEMODE_DEBUG { get; } = "/DEBUG";

		/// <summary>
		/// 言語IDの指定を示す起動パラメータ
		/// </summary>
		internal static string EXEPARAM_LANGID { get; } = "/LANGID";

		/// <summary>
		/// .NET Frameworkのバージョンの指定を示す起動パラメータ
		/// </summary>
		internal static string EXEPARAM_DOTNET_VERSION { get; } = "/NET";

		/// <summary>
		/// .NET Frameworkのインストール時間の指定を示す起動パラメータ
		/// </summary>
		internal static string EXEPARAM_DOTNET_INSTALLTIME { get; } = "/TIME";

		/// <summary>
		/// ログ出力リスナーの指定を示す起動パラメータ
		/// </summary>
		internal static string EXEPARAM_LOGOUT_LISTENER { get; } = "/LOGOUT";

		/// <summary>
		/// 居住地域設定を示す起動パラメータ
		/// </summary>
		internal static string EXEPARAM_RESIDENCE { get; } = "/RESIDENCE";

		/// <summary>
		/// 居住地域設定の指定値(アジア)を示す起動パラメータ。
		/// </summary>
		internal static string EXEPARAM_RESIDENCE_VALUE_ASIA { get; } = "asia";

		/// <summary>
		/// 居住地域設定の指定値(ヨーロッパ)を示す起動パラメータ。
		/// </summary>
		internal static string EXEPARAM_RESIDENCE_VALUE_EUROPE { get; } = "europe";

		/// <summary>
		/// 居住地域設定の指定値(アメリカ)を示す起動パラメータ。
		/// </summary>
		internal static string EXEPARAM_RESIDENCE_VALUE_AMERICA { get; } = "america";

		/// <summary>
		/// 居住地域設定の指定値(オセアニア)を示す起動パラメータ。
		/// </summary>
		internal static string EXEPARAM_RESIDENCE_VALUE_OCEANIA { get; } = "oceania";

		/// <summary>
		/// ログ出力リスナーの指定値(FILE)
		/// </summary>
		internal static string EXEPARAM_LOGOUT_LISTENER_VALUE_FILE { get; } = "FILE";

		/// <summary>
		/// ログ出力リスナーの指定値(VSCMD)
		/// </summary>
		internal static string EXEPARAM_LOGOUT_LISTENER_VALUE_VSCMD { get; } = "VSCMD";

		/// <summary>
		/// ログ出力リスナーの指定値(CMD)
		/// </summary>
		internal static string EXEPARAM_LOGOUT_LISTENER_VALUE_CMD { get; } = "CMD";

		/// <summary>
		/// ロギングレベルを示す起動パラメータ
		/// </summary>
		internal static string EXEPARAM_LOGLEVEL { get; } = "/LOGLEVEL";

		/// <summary>
		/// GAモードを示す起動パラメータ
		/// </summary>
		internal static string EXEPARAM_GAMODE { get; } = "/GA";

		/// <summary>
		/// GAモードの指定値(FILE格納モード)を示す起動パラメータ
		/// </summary>
		internal static string EXEPARAM_GAMODE_VALUE_FILE { get; } = "FILE";

		/// <summary>
		/// GAモードの指定値(送信モード)を示す起動パラメータ
		/// </summary>
		internal static string EXEPARAM_GAMODE_VALUE_SEND { get; } = "SEND";

		/// <summary>
		/// GAモードの指定値(出力なしモード)を示す起動パラメータ
		/// </summary>
		internal static string EXEPARAM_GAMODE_VALUE_NONE { get; } = "NONE";

		/// <summary>
		/// オンライン時の入力ファイルパスを示す起動パラメータ
		/// </summary>
		internal static string EXEPARAM_ONLINEPATH_IN { get; } = "/ONLINEPATH_IN";

		/// <summary>
		/// オンライン時の出力ファイルパスを示す起動パラメータ
		/// </summary>
		internal static string EXEPARAM_ONLINEPATH_OUT { get; } = "/ONLINEPATH_OUT";

		/// <summary>
		/// オフライン時の入力ファイルパスを示す起動パラメータ
		/// </summary>
		internal static string EXEPARAM_OFFLINEPATH_IN { get; } = "/OFFLINEPATH";

		/// <summary>
		/// オフラインモードを示す起動パラメータ
		/// </summary>
		internal static string EXEPARAM_OFFLINEMODE { get; } = "/OFFLINEMODE";

		/// <summary>
		/// タイムアウトを変更することを示す起動パラメータ。
		/// </summary>
		internal static string EXEPARAM_CHANGETIMEOUT { get; } = "/CHANGETIMEOUT";

		/// <summary>
		/// Smart-GSデスクトップモードを示す起動パラメータ。
		/// </summary>
		internal static string EXEPARAM_SMARTGSDESKTOPMODE { get; } = "/SGSDESKTOPMODE";

		/// <summary>
		/// サポート対象製品を変更することを示す起動パラメータ。
		/// </summary>
		internal static string EXEPARAM_CHANGESUPPORTEDDEVICE { get; } = "/CHANGESUPPORTEDDEVICE";

		/// <summary>
		/// Tshark用のアダプタ名を指定することを示す起動パラメータ。
		/// </summary>
		internal static string EXEPARAM_TSHARK_ADAPTERNAME { get; } = "/TSHARKADAPTERNAME";

		/// <summary>
		/// Tsharkに渡す引数を指定することを示す起動パラメータ。
		/// </summary>
		internal static string EXEPARAM_TSHARK_ARGS { get; } = "/TSHARKARGS";

		/// <summary>
		/// Tshark.exeのパスを指定することを示す起動パラメータ。
		/// </summary>
		internal static string EXEPARAM_TSHARK_PATH { get; } = "/TSHARKPATH";

		/// <summary>
		/// 起動パラメータで利用する既定値を表す
		/// </summary>
		internal static string EXEPARAM_DEFAULT { get; } = "/DEFAULT";

		/// <summary>
		/// パラメータにおける区切り文字
		/// </summary>
		internal static string EXEPARAM_DELIMITER { get; } = ":";

		/// <summary>
		/// アラビア語言語ID
		/// </summary>
		internal static string ArabicLangID { get; } = "1025";

		#region 【クロスモジュール】 AppAnalyze
		/// <summary>
		/// 【クロスモジュール】 AppAnalyze使用時の、ナビゲート通知開始時間
		/// </summary>
		internal static int NotifyNavigateProcessingStartTime { get; } = 500;

		/// <summary>
		/// 【クロスモジュール】 AppAnalyze使用時の、ナビゲート通知周期
		/// </summary>
		internal static int NotifyNavigateProcessingTimespan { get; } = 500;

		#region 信号強度の画像
		/// <summary>
		/// 信号強度(強)の画像パス
		/// </summary>
		internal static string HIGH_SIGNAL_LEVEL_IMAGE { get; } = "../Resources/SignalStrength_High.png";

		/// <summary>
		/// 信号強度(中)の画像パス
		/// </summary>
		internal static string MIDDLE_SIGNAL_LEVEL_IMAGE { get; } = "../Resources/SignalStrength_Middle.png";

		/// <summary>
		/// 信号強度(低)の画像パス
		/// </summary>
		internal static string LOW_SIGNAL_LEVEL_IMAGE { get; } = "../Resources/SignalStrength_Low.png";
		#endregion

		/// <summary>
		/// ALM連携の名称設定
		/// </summary>
		internal static string AlmAppName { get; } = "EvleBex_AfterV100";
		#endregion

		#endregion ― to here

		#region プログラム内で参照するログに関する定数を定義するエリアです。
		#region ログファイルの出力先を特定する定数
		/// <summary>
		/// ログファイルルートパス（ Roamingフォルダ配下）
		/// </summary>
		internal static string RoamingDirectryPath { get; } =
			Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create);

		/// <summary>
		/// ログファイル出力ベースパス
		/// </summary>
		internal static string LogOutputPath { get; } = Directory.CreateDirectory(
			Path.Combine(RoamingDirectryPath, "Selnevel", "EVLEBEX4")).FullName;

		#endregion ― to here

		#region ファイル名の固定値を定義するエリア
		/// <summary>
		/// GA情報を格納する一時ファイルの名前
		/// </summary>
		internal static string DebugTmpFile { get; } = "GAInfo.tmp";

		#endregion ― to here
		#endregion ― to here
	}
}
