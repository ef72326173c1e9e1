using Selnevel.IJ.Common.View.Views;


namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// SelectIFForCommonProductsView.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectIFForCommonProductsView : DirectionFocusUserControl
    {
        /// <summary>
        /// Holds no logic of its own; the interface choice and buttons are bound in the XAML.
        /// </summary>
        public SelectIFForCommonProductsView()
        {
            InitializeComponent();
        }
    }
}
