/*
 * Holds one message box's button and icon types plus the resource names of its texts. Update
 * resolves those names against the static properties of the resource class TResource for the
 * current culture.
 */
using System.Reflection;
using System.Windows;

namespace Selnevel.IJ.Common.View.MessageBox
{
    /// <summary>
    /// MSetupのメッセージボックスに必要な情報を格納するクラス
    /// </summary>
    /// <typeparam name="TResource">文言を持つリソースクラス</typeparam>
    public class MessageBoxInfo<TResource> : IMessageBoxInfo
    {
        public MessageBoxInfo(string mainMessageID, string captionID, MessageBoxButton buttonType, MessageBoxImage iconType)
        {
            this.MainMessageID = mainMessageID;
            this.CaptionID = captionID;
            this.ButtonType = buttonType;
            this.IconType = iconType;
        }

        public string MainMessage { get; set; }

        public string Caption { get; set; }

        public MessageBoxButton ButtonType { get; }

        public MessageBoxImage IconType { get; }

        private string MainMessageID { get; }

        private string CaptionID { get; }

        /// <summary>
        /// 現在のカルチャ情報に整合した文言に更新する
        /// </summary>
        public IMessageBoxInfo Update()
        {
            // Each text falls back to its resource name when no property matches, and a matching
            // property that is not a string yields null. The instance is changed in place and
            // returned, so the call can be chained.
            MainMessage = MainMessageID;
            Caption = CaptionID;

            foreach (var prop in typeof(TResource).GetProperties())
            {
                if(prop.Name == MainMessageID)
                {
                    MainMessage = prop.GetValue(typeof(TResource)) as string;
                }

                if(prop.Name == CaptionID)
                {
                    Caption = prop.GetValue(typeof(TResource)) as string;
                }
            }

            return this;
        }
    }
}
