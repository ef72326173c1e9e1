namespace Selnevel.IJ.Setup.Core.Properties
{
    using System.Collections.Generic;

    /// <summary>
    /// アプリケーション側から注入されるコア層の定数
    /// </summary>
    public interface ICoreConstants
    {
        /// <summary>コミュニティ名格納場所を示すファイルのパス</summary>
        string CommunityNameStoreLocationIndicateFilePath { get; }

        /// <summary>EIR起動時の第一引数</summary>
        string EisFirstExeParam { get; }

        /// <summary>プロセス間通信のパイプ名</summary>
        string PipeServerName { get; }

        /// <summary>ログ出力先</summary>
        string LogOutPath { get; }

        /// <summary>USBデバイス一覧取得のタイムアウト(ms)</summary>
        int TimeoutForQueryDeviceList { get; }

        /// <summary>管理者権限で動作しているか</summary>
        bool IsAdminAuth { get; }

        /// <summary>CLSプリンタのSSIDの先頭文字列</summary>
        List<string> ClsSsid { get; }

        /// <summary>CLSプリンタのSSIDの末尾文字列</summary>
        List<string> CidEnd { get; }

        /// <summary>インフラ(無線)接続とみなすデバイス種別</summary>
        List<int> InfraDeviceType { get; }

        /// <summary>他レイヤー向けのアプリID</summary>
        string EPMasterSetupAppIDForOtherLayer { get; }

        /// <summary>EPM起動時の第一引数</summary>
        string EPMFirstExeParam { get; }

        /// <summary>EPMのユーザー名引数</summary>
        string EPMUserNameParam { get; }

        /// <summary>EPMの連携フォルダ引数</summary>
        string EPMIntegrationFolderParam { get; }
    }
}
