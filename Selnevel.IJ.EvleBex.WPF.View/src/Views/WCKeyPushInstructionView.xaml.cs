using System.Windows.Controls;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summery>
    /// WCKeyPushInstructionView.xaml の相互作用ロジック
    /// </summery>
    public partial class WCKeyPushInstructionView : UserControl
    {
        #region Constructor

        /// <summary>
        /// <see cref="WCKeyPushInstructionView"/>クラスの新しいインスタンスを初期化します
        /// </summary>
        public WCKeyPushInstructionView()
        {
            //リソースXAMLを読込む
            this.InitializeComponent();
        }
        #endregion Constructor
    }
}
