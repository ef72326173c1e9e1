/*
 * Creates ServiceBase-derived objects whose constructors take their wrappers. For a service type,
 * the wrapper types listed in ServiceDllWrapperTypeDictionary are built by DllWrapperFactory. The
 * resulting list is then passed as the only constructor argument. UseCaseFactory calls
 * CreateServiceList to supply the services for a use case.
 */
using Selnevel.IJ.EvleBex.WPF.AppModel.Properties;
using Selnevel.IJ.Setup.Core.Services;
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.Factories
{
	/// <summary>
	/// Serviceクラスのインスタンス生成を行うファクトリー
	/// </summary>
	internal static class ServiceFactory
	{
		/// <summary>
		/// 指定したService型の新しいインスタンスを返します。
		/// 【対応バージョン】
		///  .NET Framework: 2.0 以上 4.8 以下
		///  Silverlight: 該当なし
		/// </summary>
		/// <param name="serviceType">インスタンスを作成する対象のタイプ。</param>
		/// <returns>指定した Service Type のインスタンス。</returns>
		/// <exception cref="T:System.ArgumentNullException">serviceType が null 参照です。</exception>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// serviceType が 有効なServiceTypeでありません。
		/// </exception>
		internal static object CreateInstance(Type serviceType)
		{
			if (serviceType is null)
			{
				throw new ArgumentNullException(nameof(serviceType));
			}
			// The base type is checked before the dictionary, so a non-service type fails here
			// even if it is mapped.
			if (!typeof(ServiceBase).IsAssignableFrom(serviceType))
			{
				throw new ArgumentOutOfRangeException(nameof(serviceType));
			}

			// The list is a List<object>, so the service needs a public constructor whose single
			// parameter accepts it; otherwise Activator throws MissingMethodException.
			var dllWrapperList = CreateDllWrapperList(serviceType);

			// 生成したDllWrapperリストをコンストラクタ引数に渡す
			return Activator.CreateInstance(serviceType, new object[] { dllWrapperList });
		}

		/// <summary>
		/// 指定したService型に対応する新しいインスタンスリストを返します。
		/// </summary>
		/// <param name="serviceTypeList">インスタンスを作成する対象のタイプ群。</param>
		/// <returns>指定した Service Type のインスタンスリスト。</returns>
		internal static IEnumerable<object> CreateServiceList(IEnumerable<Type> serviceTypeList)
		{
			var serviceList = new List<object>();

			// A null list gives an empty result. Each type is built in turn, and the first failure
			// propagates.
			if (serviceTypeList is null)
			{
				return serviceList;
			}

			foreach (var serviceType in serviceTypeList)
			{
				var service = CreateInstance(serviceType);
				serviceList?.Add(service);
			}

			return serviceList;
		}

		/// <summary>
		/// serviceTypeに対応したDllWrapperのインスタンスリストを作成する
		/// </summary>
		private static IEnumerable<object> CreateDllWrapperList(Type serviceType)
		{
			if (serviceType is null)
			{
				throw new ArgumentNullException(nameof(serviceType));
			}

			IEnumerable<Type> dllWrapperTypeList;
			var dict = AppModelDictionaries.ServiceDllWrapperTypeDictionary;
			// A type mapped to an empty list gets a service with no wrappers; an unmapped type
			// throws ArgumentOutOfRangeException.
			if (dict.TryGetValue(serviceType, out dllWrapperTypeList))
			{
				return DllWrapperFactory.CreateDllWrapperList(dllWrapperTypeList);
			}

			// 対応するタイプが辞書にない ⇒AppModelDictionaries.csの定義漏れ or Serviceレイヤの共通処理の定義漏れ
			throw new ArgumentOutOfRangeException(nameof(serviceType));
		}
	}
}
