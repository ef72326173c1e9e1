namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.EvleBex.WPF.View.Properties;

    /// <summary>
    /// HeadAlignmentGuideView.xaml の相互作用ロジック
    /// </summary>
    public partial class HeadAlignmentGuideView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the HeadAlignmentGuideView class.
        /// </summary>
        public HeadAlignmentGuideView()
        {
            // This view has no code-behind logic; the guide image is declared in markup and needs
            // no setup here.
            this.InitializeComponent();
        }
    }
}
