/*
 * Shows a page title in an AreaSpecificationTextBlock that is bound by ElementName to this
 * control's Title dependency property.
 */
using System.Windows;


namespace Selnevel.IJ.Common.View.Views
{
    /// <summary>
    /// CommonHeader.xaml の相互作用ロジック
    /// </summary>
    public partial class CommonHeader : CommonControlBase
    {
        #region constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommonHeader()
        {
            // Loads the markup whose text block binds to Title on this control.
            InitializeComponent();
        }
        #endregion constructor

        #region properties

        /// <summary>
        /// Defaults to "★". No change callback is registered, because the markup binding carries
        /// each new value to the text block.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        #endregion properties

        #region private methods

        /// <summary>
        /// 依存プロパティの登録を行います。
        /// </summary>
        /// <typeparam name="T">依存プロパティの型。</typeparam>
        /// <param name="propertyName">依存プロパティの名前。</param>
        /// <returns>登録された依存プロパティ。</returns>
        private static DependencyProperty RegisterDependency<T>(string propertyName)
        {
            // 依存プロパティのメタデータを作成します。
            var metadata = new FrameworkPropertyMetadata("★");


            // 依存プロパティを生成
            return DependencyProperty.Register(
                propertyName,
                typeof(T),
                typeof(CommonHeader),
                metadata);
        }

        #endregion private methods

        #region dependency properties
        /// <summary>
        /// The helper always uses a "★" metadata default, so it suits only string-typed properties
        /// such as this one.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = RegisterDependency<string>("Title");
        #endregion dependency properties
    }
}
