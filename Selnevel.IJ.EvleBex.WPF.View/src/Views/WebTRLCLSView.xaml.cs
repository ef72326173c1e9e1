/*
 * Plays a printer-searching GIF from the Resource/IMG folder next to the running executable. When
 * the view loads, keyboard focus goes to the manual button.
 */
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// WebTRLCLSView.xaml の相互作用ロジック
    /// </summary>
    public partial class WebTRLCLSView : UserControl
    {
        public WebTRLCLSView()
        {
            InitializeComponent();

            // The folder comes from the process's main module, not the working directory, so the
            // GIF path stays correct however the program is started.
            string currentProcessFolderPath = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            this.gifAnimation.AnimationPath = Path.Combine(currentProcessFolderPath, "Resource", "IMG", "PrinterSearching.gif");

            this.Loaded += this.WebTRLCLSView_Loaded;

        }

        /// <summary>
        /// 指定事件Loaded时的处理
        /// </summary>
        /// <param name="sender">する側。</param>
        /// <param name="e">引数。</param>
        private void WebTRLCLSView_Loaded(object sender, RoutedEventArgs e)
        {
            // Waits for Loaded so the button is in the visual tree when it takes focus.
            Keyboard.Focus(this.manualButton);
        }
    }
}
