/*
 * Runs the exit steps in a fixed order: it records the install time and sends ALM data, then sends
 * analytics events, then deletes downloaded files and stops packet capture. Before the ALM collect
 * call, the consent flag and library path are handed to CrossModelHandler, taken from the newest
 * stored send-data entry.
 */
using Selnevel.IJ.EvleBex.WPF.AppModel.ALM;
using Selnevel.IJ.EvleBex.WPF.AppModel.CoreHandlers;
using Selnevel.IJ.Setup.Core;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
using Selnevel.IJ.Setup.Utility;
using System;
using System.Globalization;
using System.Linq;

namespace Selnevel.IJ.EvleBex.WPF.AppModel
{
	/// <summary>
	/// MSetupアプリケーション終了時に行う制御クラスを、APP層に実装する
	/// 
	/// </summary>
	public static class AppCloseProcessor
	{
		public static void Execute()
		{
			// ALM/GA計測処理
			CollectAndSendAlm();
			CollectAndSendGa();
			// ダウンロードしたファイルの削除
			EvleBexDLSrcDstMakeHandler.DeleteDLFile();
			// パケットキャプチャーの終了
			CrossModelHandler.StopPacketCapture();
		}

		private static void CollectAndSendAlm()
		{
			// インストール日時を設定する
			AlmUsageInfo.CreateAndUpdate(AlmTags.InstallDate, DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture));

			// ALM送信のON/OFFとALMライブラリパスを通知
			var sdInfo = StorageFactory.GetSharedInstanceAsReadOnly<ISendDataInfo>().ListAllAsReadOnly().LastOrDefault();
			// The last stored entry wins. With no entry, sending is turned off and the library
			// path is passed as null.
			CrossModelHandler.SetIsAgreeSendALM(sdInfo?.IsAgreeSendALM ?? false);
			CrossModelHandler.SetAlmLibPath(sdInfo?.AlmLibPath);

			// 収集と送信
			CrossModelHandler.CollectAndSendAlm();
		}

		private static void CollectAndSendGa()
		{
			if (IsSmartGSCanceled())
			{
				CrossModelHandler.CollectAndSendEvent("Event_SGSCompleteAppClose");
			}
			CrossModelHandler.CollectAndSendGaScreen("CloseApp");
		}

		private static bool IsSmartGSCanceled()
		{
			// Returns true only when the last screen in history is SmartGSViewModel and its last
			// executed command is not Cancel, which includes the case where no command was run.
			var vm = ViewModel.Navigation.ActivityHistory.LastAsClone;
			if (vm?.ViewModelName != nameof(ViewModel.UseCaseViewModels.Post.SmartGSViewModel))
			{
				return false;
			}
			if (vm.ExecutedCommandList.Count > 0 && vm.ExecutedCommandList.Last()?.CommandName == ButtonType.Cancel.ToString())
			{
				return false;
			}
			return true;
		}
	}
}
