/*
 * Constants the common start shares with the application: the roaming application-data folder
 * under which logs and analytics output are written.
 */
using System;

namespace Selnevel.IJ.Common.App.Properties
{
    /// <summary>
    /// アプリケーション共通定数クラス
    /// </summary>
    public static class CommonAppConstants
    {
        /// <summary>
        /// ログファイルルートパス（ Roamingフォルダ配下）
        /// </summary>
        public static string RoamingDirectryPath { get; } =
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create);
    }
}
