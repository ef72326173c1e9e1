/*
 * Placeholder wizard page code-behind: a user control whose only member is an empty public
 * constructor with no logic.
 */
using System.Windows.Controls;
using Selnevel.IJ.EvleBex.WPF.ViewModel;
using Selnevel.IJ.EvleBex.WPF.View.Helper;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// SampleView4.xaml の相互作用ロジック
    /// </summary>
    public partial class SampleView4 : UserControl
    {
        public SampleView4()
        {
        }
    }
}
