/*
 * Creates UseCaseBase-derived objects together with all their dependencies. The use case's service
 * types come from UseCaseServiceTypeDictionary, and each service gets its wrappers through
 * ServiceFactory. The service list is then passed as the use case's single constructor argument,
 * so one call builds the whole object tree.
 */
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.Setup.Core.IUseCases;
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.Factories
{
	/// <summary>
	/// UseCaseクラスのインスタンス生成を行うファクトリー
	/// </summary>
	internal static class UseCaseFactory
	{
		/// <summary>
		/// 指定したUseCase型の新しいインスタンスを返します。
		/// 【対応バージョン】
		///  .NET Framework: 2.0 以上 4.8 以下
		///  Silverlight: 該当なし
		/// </summary>
		/// <param name="useCaseType">インスタンスを作成する対象のタイプ。</param>
		/// <returns>指定した UseCase Type のインスタンス。</returns>
		/// <exception cref="T:System.ArgumentNullException">useCaseType が null 参照です。</exception>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// useCaseType が 有効なUseCaseTypeでありません。
		/// </exception>
		internal static object CreateInstance(Type useCaseType)
		{
			if (useCaseType is null)
			{
				throw new ArgumentNullException(nameof(useCaseType));
			}
			if (!typeof(UseCaseBase).IsAssignableFrom(useCaseType))
			{
				throw new ArgumentOutOfRangeException(nameof(useCaseType));
			}

			// A missing mapping or an invalid type at any level throws before the use case is
			// constructed.
			var serviceList = CreateServiceList(useCaseType);

			return Activator.CreateInstance(useCaseType, new object[] { serviceList });
		}

		/// <summary>
		/// 指定したUseCaseTypeに対応するServiceのインスタンスリストを作成する
		/// </summary>
		internal static IEnumerable<object> CreateServiceList(Type useCaseType)
		{
			if (useCaseType is null)
			{
				throw new ArgumentNullException(nameof(useCaseType));
			}

			IEnumerable<Type> serviceTypeList;
			var dict = AppModelDictionaries.UseCaseServiceTypeDictionary;
			// Unmapped types throw ArgumentOutOfRangeException; a mapped empty list gives a use
			// case with no services.
			if (dict.TryGetValue(useCaseType, out serviceTypeList))
			{
				return ServiceFactory.CreateServiceList(serviceTypeList);
			}

			// 対応するタイプが辞書にない ⇒AppModelDictionaries.csの定義漏れ or Serviceレイヤの共通処理の定義漏れ
			throw new ArgumentOutOfRangeException(nameof(useCaseType));
		}
	}
}
