namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// FinishSubscriptionView.xaml の相互作用ロジック
    /// </summary>
    public partial class FinishSubscriptionView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the FinishSubscriptionView class.
        /// </summary>
        public FinishSubscriptionView()
        {
            // This view has no code-behind logic; its button and any behaviour come from the
            // markup and data context.
            this.InitializeComponent();
        }
    }
}
