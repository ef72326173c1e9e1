/*
 * Shows a busy popup whose animated GIF is loaded from a Resource\IMG folder beside the running
 * executable, and disposes that animation when the base class runs managed disposal.
 */
using System.Diagnostics;
using System.IO;
using Selnevel.IJ.EvleBex.WPF.View.Views;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews {
    /// <summary>
    /// Interaction logic for ProcessingPopupView.xaml
    /// </summary>
    public partial class ProcessingPopupView {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProcessingPopupView() {
            this.InitializeComponent();

            // The path is built from the main module's folder rather than the working directory,
            // so the GIF is found however the program was started.
            this.gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resource", "IMG", "Processing.gif");
        }

        /// <summary>
        /// Dispose Managed Resources.
        /// </summary>
        protected override void DisposeManagedResources() {
            // The null-conditional call keeps disposal harmless if the animation control was never
            // created.
            this.gifAnimation?.Dispose();
        }
        
        /// <summary>
        /// Dispose Unmanaged Resources.
        /// </summary>
        protected override void DisposeUnmanagedResources() {
            
        }
    }
}
