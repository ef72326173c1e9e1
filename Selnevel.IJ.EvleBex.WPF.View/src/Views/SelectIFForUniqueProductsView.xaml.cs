/*
 * Shows one selectable option per supported interface. The SupportIFList dependency property is
 * bound to the data context's property of the same name. Each time it receives a non-null list,
 * the change callback refills the stack panel with one SelectIFControl per entry.
 */
using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.EvleBex.WPF.View.MyUserControl;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using System.Collections.Generic;
using System.Windows;


namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// SelectIFForUniqueProductsView.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectIFForUniqueProductsView : DirectionFocusUserControl
    {
        public SelectIFForUniqueProductsView()
        {
            InitializeComponent();
            // Binds to the path SupportIFList on the DataContext, so the list the view model
            // exposes reaches the dependency property and starts the rebuild.
            SetBinding(SupportIFListProperty, "SupportIFList");
        }

        // DependencyPropertyを登録
        public static readonly DependencyProperty SupportIFListProperty = RegisterDependency<List<SupportIF>>("SupportIFList");

        // Dependency Property
        public List<SupportIF> SupportIFList
        {
            // Yields null when nothing is stored or the value is not a List<SupportIF>.
            get { return GetValue(SupportIFListProperty) as List<SupportIF>; }
            set { SetValue(SupportIFListProperty, value); }
        }

        /// <summary>
        /// 依存関係プロパティを登録するメソッド
        /// </summary>
        /// <typeparam name="T">登録するプロパティの型</typeparam>
        /// <param name="propertyName">プロパティ名</param>
        /// <returns>依存関係プロパティ</returns>
        private static DependencyProperty RegisterDependency<T>(string propertyName)
        {
            // Only this name gets a null default and the change callback; any other name is
            // registered with default(T) and no callback.
            if (propertyName == "SupportIFList")
            {
                return DependencyProperty.Register(propertyName, typeof(T), typeof(SelectIFForUniqueProductsView),
                new FrameworkPropertyMetadata(null, OnDependencyPropertyChanged));
            }

            return DependencyProperty.Register(propertyName, typeof(T), typeof(SelectIFForUniqueProductsView),
                new FrameworkPropertyMetadata(default(T)));
        }

        /// <summary>
        /// 依存関係プロパティが変更された時に呼ばれるメソッド
        /// </summary>
        /// <param name="obj">依存関係プロパティを所有するオブジェクト</param>
        /// <param name="e">依存関係プロパティの情報</param>
        private static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static, so the owning view is recovered from obj.
            if (obj is SelectIFForUniqueProductsView ifView)
            {
                if (e.Property.Name == "SupportIFList")
                {
                    // A null list returns early, leaving the options already in the panel in
                    // place.
                    if (ifView.SupportIFList == null)
                    {
                        return;
                    }
                    // The options of an earlier list are replaced by those of the new one.
                    ifView.stackPanel.Children.Clear();
                    for (int i = 0; i < ifView.SupportIFList.Count; i++)
                    {
                        // Each entry becomes its own control, so a three-item list yields three
                        // controls in list order.
                        ifView.stackPanel.Children.Add(new SelectIFControl(ifView.SupportIFList[i]));
                    }
                }
            }
        }
    }
}
