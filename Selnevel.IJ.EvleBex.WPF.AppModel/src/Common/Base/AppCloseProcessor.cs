/*
 * Runs the exit steps that the application registered, in the order they were registered. The
 * steps themselves (ALM and analytics sending, deleting downloaded files, stopping packet capture,
 * factory cleanup) are registered by EvleBexCloseProcesses and the start mode.
 */
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.Common.AppModel.Base
{
	/// <summary>
	/// アプリケーション終了時に行う処理を登録し、実行するクラス
	/// </summary>
	public static class AppCloseProcessor
	{
		/// <summary>
		/// 登録された終了処理
		/// </summary>
		private static readonly List<Action> processList = new List<Action>();

		/// <summary>
		/// 終了処理を登録する
		/// </summary>
		/// <param name="process">終了時に実行する処理</param>
		public static void RegistProcess(Action process)
		{
			processList.Add(process);
		}

		/// <summary>
		/// 登録された終了処理を登録順に実行する
		/// </summary>
		public static void Execute()
		{
			foreach (var process in processList)
			{
				process();
			}
		}
	}
}
