/*
 * A text block that can take keyboard focus, for text that acts as a button on a screen (for
 * example the manual link that WaitConnectUSBView focuses when it loads).
 */
using System.Windows.Controls;

namespace Selnevel.IJ.Common.View.Views
{
    /// <summary>
    /// フォーカス可能なテキストブロック
    /// </summary>
    public class DynamicTextBlock : TextBlock
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DynamicTextBlock()
        {
            // A plain TextBlock is not focusable, so Keyboard.Focus would leave it unfocused.
            this.Focusable = true;
        }
    }
}
