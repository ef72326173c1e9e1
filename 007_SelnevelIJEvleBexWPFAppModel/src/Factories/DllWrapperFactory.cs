/*
 * Creates DllWrapperBase-derived objects by reflection, either singly or from a list of types.
 * ServiceFactory uses it to build each service's wrappers.
 */
using Selnevel.IJ.Setup.Core.IDllWrappers;
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.EvleBex.WPF.AppModel.Factories
{
	/// <summary>
	/// DllWrapperクラスのインスタンス生成を行うファクトリー
	/// </summary>
	internal static class DllWrapperFactory
	{
		/// <summary>
		/// 指定したDllWrapper型の新しいインスタンスを返します。
		/// 【対応バージョン】
		///  .NET Framework: 2.0 以上 4.8 以下
		///  Silverlight: 該当なし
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
		internal static object CreateInstance(Type dllWrapperType)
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

			// The type needs a public parameterless constructor, otherwise MissingMethodException
			// is thrown.
			return Activator.CreateInstance(dllWrapperType);
		}

		/// <summary>
		/// 指定したDllWrapper型に対応する新しいインスタンスリストを返します。
		/// </summary>
		/// <param name="wrapperTypeList">インスタンスを作成する対象のタイプ群。</param>
		/// <returns>指定した DllWrapper Type のインスタンスリスト。</returns>
		internal static IEnumerable<object> CreateDllWrapperList(IEnumerable<Type> wrapperTypeList)
		{
			var dllWrapperList = new List<object>();

			// A null list gives an empty list, not an exception.
			if (wrapperTypeList is null)
			{
				return dllWrapperList;
			}

			foreach (var wrapperType in wrapperTypeList)
			{
				// An invalid type throws and stops the loop, so no partial list is returned.
				var dllWrapper = CreateInstance(wrapperType);
				dllWrapperList?.Add(dllWrapper);
			}

			return dllWrapperList;
		}
	}
}
