/*
 * Creates the application's use cases together with all their dependencies, from four type
 * dictionaries: app use case -> core use case, core use case -> services, service -> DLL wrappers,
 * DLL wrapper -> constructor arguments. Wrappers are built first and passed as a list to their
 * service's constructor, the services as a list to the core use case's constructor, and the core
 * use case to the app use case's constructor, so one call builds the whole object tree. Each app
 * use case is built once and handed to every screen that asks for its type, so state kept by a use
 * case carries from one screen to the next. Cleanup terminates them.
 */
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selnevel.IJ.Common.AppModel.Factories
{
	/// <summary>
	/// アプリケーションのUseCaseクラスのインスタンス生成を行うファクトリー
	/// </summary>
	public class AppUseCaseFactory : IAppUseCaseFactory
	{
		private readonly IReadOnlyDictionary<Type, Type> useCaseTypeDictionary;
		private readonly IReadOnlyDictionary<Type, IEnumerable<Type>> useCaseServiceTypeDictionary;
		private readonly IReadOnlyDictionary<Type, IEnumerable<Type>> serviceDllWrapperTypeDictionary;
		private readonly IReadOnlyDictionary<Type, IEnumerable<object>> dllWrapperArgsDictionary;

		/// <summary>
		/// 生成済みのアプリケーションUseCase（生成順）
		/// </summary>
		private readonly List<object> appUseCaseList = new List<object>();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="useCaseTypeDictionary">アプリケーションUseCase型と、それが包むUseCase型</param>
		/// <param name="useCaseServiceTypeDictionary">UseCase型と、それが使うService型群</param>
		/// <param name="serviceDllWrapperTypeDictionary">Service型と、それが使うDllWrapper型群</param>
		/// <param name="dllWrapperArgsDictionary">DllWrapper型と、そのコンストラクタ引数</param>
		public AppUseCaseFactory(IReadOnlyDictionary<Type, Type> useCaseTypeDictionary, IReadOnlyDictionary<Type, IEnumerable<Type>> useCaseServiceTypeDictionary, IReadOnlyDictionary<Type, IEnumerable<Type>> serviceDllWrapperTypeDictionary, IReadOnlyDictionary<Type, IEnumerable<object>> dllWrapperArgsDictionary)
		{
			this.useCaseTypeDictionary = useCaseTypeDictionary;
			this.useCaseServiceTypeDictionary = useCaseServiceTypeDictionary;
			this.serviceDllWrapperTypeDictionary = serviceDllWrapperTypeDictionary;
			this.dllWrapperArgsDictionary = dllWrapperArgsDictionary;
		}

		/// <summary>
		/// 指定したアプリケーションUseCase型に対応するインスタンスリストを返します。
		/// 生成済みの型は同じインスタンスを返します。
		/// </summary>
		/// <param name="appUseCaseTypes">インスタンスを作成する対象のタイプ群。</param>
		/// <returns>指定した UseCase Type のインスタンスリスト。</returns>
		public IEnumerable<object> CreateAppUseCaseList(IEnumerable<Type> appUseCaseTypes)
		{
			var useCaseList = new List<object>();

			// A null list gives an empty result. Each type is built in turn, and the first failure
			// propagates.
			if (appUseCaseTypes is null)
			{
				return useCaseList;
			}

			foreach (var appUseCaseType in appUseCaseTypes)
			{
				var appUseCase = this.appUseCaseList.FirstOrDefault(u => u.GetType() == appUseCaseType);
				if (appUseCase is null)
				{
					appUseCase = this.CreateAppUseCase(appUseCaseType);
					this.appUseCaseList.Add(appUseCase);
				}
				useCaseList.Add(appUseCase);
			}

			return useCaseList;
		}

		/// <summary>
		/// 生成したアプリケーションUseCaseを終了します。
		/// </summary>
		public virtual void Cleanup()
		{
			foreach (var appUseCase in this.appUseCaseList)
			{
				(appUseCase as AppUseCaseBase)?.Terminate();
			}
			this.appUseCaseList.Clear();
		}

		/// <summary>
		/// 指定したアプリケーションUseCase型の新しいインスタンスを返します。
		/// </summary>
		/// <param name="appUseCaseType">インスタンスを作成する対象のタイプ。</param>
		/// <returns>指定した アプリケーションUseCase Type のインスタンス。</returns>
		/// <exception cref="T:System.ArgumentNullException">appUseCaseType が null 参照です。</exception>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// appUseCaseType が 有効なアプリケーションUseCaseTypeでありません。
		/// </exception>
		private object CreateAppUseCase(Type appUseCaseType)
		{
			if (appUseCaseType is null)
			{
				throw new ArgumentNullException(nameof(appUseCaseType));
			}
			if (!typeof(AppUseCaseBase).IsAssignableFrom(appUseCaseType))
			{
				throw new ArgumentOutOfRangeException(nameof(appUseCaseType));
			}

			Type useCaseType;
			// 対応するタイプが辞書にない ⇒AppModelDictionaries.csの定義漏れ
			if (!this.useCaseTypeDictionary.TryGetValue(appUseCaseType, out useCaseType))
			{
				throw new ArgumentOutOfRangeException(nameof(appUseCaseType));
			}

			// 生成したUseCaseをコンストラクタ引数に渡す
			return Activator.CreateInstance(appUseCaseType, new object[] { this.CreateUseCase(useCaseType) });
		}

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
		private object CreateUseCase(Type useCaseType)
		{
			if (useCaseType is null)
			{
				throw new ArgumentNullException(nameof(useCaseType));
			}
			if (!typeof(UseCaseBase).IsAssignableFrom(useCaseType))
			{
				throw new ArgumentOutOfRangeException(nameof(useCaseType));
			}

			IEnumerable<Type> serviceTypeList;
			// Unmapped types throw ArgumentOutOfRangeException; a mapped empty list gives a use
			// case with no services.
			if (!this.useCaseServiceTypeDictionary.TryGetValue(useCaseType, out serviceTypeList))
			{
				// 対応するタイプが辞書にない ⇒AppModelDictionaries.csの定義漏れ or Serviceレイヤの共通処理の定義漏れ
				throw new ArgumentOutOfRangeException(nameof(useCaseType));
			}

			// A missing mapping or an invalid type at any level throws before the use case is
			// constructed.
			var serviceList = new List<object>();
			foreach (var serviceType in serviceTypeList)
			{
				serviceList.Add(this.CreateService(serviceType));
			}

			return Activator.CreateInstance(useCaseType, new object[] { serviceList });
		}

		/// <summary>
		/// 指定したService型の新しいインスタンスを返します。
		/// </summary>
		/// <param name="serviceType">インスタンスを作成する対象のタイプ。</param>
		/// <returns>指定した Service Type のインスタンス。</returns>
		/// <exception cref="T:System.ArgumentNullException">serviceType が null 参照です。</exception>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// serviceType が 有効なServiceTypeでありません。
		/// </exception>
		private object CreateService(Type serviceType)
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

			IEnumerable<Type> dllWrapperTypeList;
			// A type mapped to an empty list gets a service with no wrappers; an unmapped type
			// throws ArgumentOutOfRangeException.
			if (!this.serviceDllWrapperTypeDictionary.TryGetValue(serviceType, out dllWrapperTypeList))
			{
				// 対応するタイプが辞書にない ⇒AppModelDictionaries.csの定義漏れ or Serviceレイヤの共通処理の定義漏れ
				throw new ArgumentOutOfRangeException(nameof(serviceType));
			}

			var dllWrapperList = new List<object>();
			foreach (var wrapperType in dllWrapperTypeList)
			{
				// An invalid type throws and stops the loop, so no partial list is returned.
				dllWrapperList.Add(this.CreateDllWrapper(wrapperType));
			}

			// The list is a List<object>, so the service needs a public constructor whose single
			// parameter accepts it; otherwise Activator throws MissingMethodException.
			// 生成したDllWrapperリストをコンストラクタ引数に渡す
			return Activator.CreateInstance(serviceType, new object[] { dllWrapperList });
		}

		/// <summary>
		/// 指定したDllWrapper型の新しいインスタンスを返します。
		/// </summary>
		/// <param name="dllWrapperType">インスタンスを作成する対象のタイプ。</param>
		/// <returns>指定した DllWrapper Type のインスタンス。</returns>
		/// <exception cref="T:System.MissingMethodException">
		/// dllWrapperType に対応するコンストラクターが見つかりません。
		/// </exception>
		/// <exception cref="T:System.ArgumentNullException">dllWrapperType が null 参照です。</exception>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// dllWrapperType が 有効なDllWrapperTypeでありません。
		/// </exception>
		private object CreateDllWrapper(Type dllWrapperType)
		{
			if (dllWrapperType is null)
			{
				throw new ArgumentNullException(nameof(dllWrapperType));
			}
			// Accepts DllWrapperBase itself and any subclass; other types are rejected before any
			// object is created.
			if (!typeof(DllWrapperBase).IsAssignableFrom(dllWrapperType))
			{
				throw new ArgumentOutOfRangeException(nameof(dllWrapperType));
			}

			// A wrapper with no entry in the arguments dictionary needs a public parameterless
			// constructor, otherwise MissingMethodException is thrown.
			IEnumerable<object> args;
			this.dllWrapperArgsDictionary.TryGetValue(dllWrapperType, out args);
			return Activator.CreateInstance(dllWrapperType, args?.ToArray());
		}
	}
}
