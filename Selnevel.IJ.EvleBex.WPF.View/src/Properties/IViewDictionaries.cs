using System;
using System.Collections.Generic;
using Selnevel.IJ.Common.View.MessageBox;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;

namespace Selnevel.IJ.EvleBex.WPF.View.Properties
{
    /// <summary>
    /// 画面遷移用のインターフェイス
    /// </summary>
    public interface IViewDictionaries
    {
        /// <summary>
        /// PopupTypeをKeyにしたゲッター
        /// </summary>
        IReadOnlyDictionary<PopupType, Type> PopupTypeDictionary { get; }

        /// <summary>
        /// MessageBoxのキー
        /// </summary>
        IReadOnlyDictionary<MessageBoxType, IMessageBoxInfo> MessageBoxTypeInfoDictonary { get; }
    }
}
