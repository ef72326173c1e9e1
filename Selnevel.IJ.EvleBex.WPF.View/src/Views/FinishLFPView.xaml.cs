namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.View.Views;
    using Selnevel.IJ.EvleBex.WPF.View.Properties;
    using Selnevel.IJ.EvleBex.WPF.ViewModel.ViewModels;

    /// <summary>
    /// Interaction logic for FinishLFPView.xaml
    /// </summary>
    public partial class FinishLFPView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the FinishLFPView class.
        /// </summary>
        public FinishLFPView()
        {
            // This view has no code-behind logic; whatever it shows comes from its markup and the
            // data context it is given.
            this.InitializeComponent();
        }
    }
}
