/*
 * Builds the interface-choice screen for products with their own list of supported interfaces. The
 * constructor binds SupportIFList to the DataContext property of the same name. Each time that
 * list is set, the change handler appends one SelectIFControl per entry to stackPanel. Controls
 * for a new list replace any that are already present.
 */
using Selnevel.IJ.EvleBex.WPF.View.MyUserControl;
using Selnevel.IJ.EvleBex.WPF.ViewModel.MyUserControl;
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
            // The binding path is resolved against the DataContext, so the view model must expose
            // a SupportIFList property; each value it supplies fires OnDependencyPropertyChanged.
            this.SetBinding(SupportIFListProperty, nameof(SupportIFList));
        }

        /// <summary>
        /// サポートされているI/F一覧
        /// </summary>
        public List<SupportIF> SupportIFList
        {
            get { return GetValue(SupportIFListProperty) as List<SupportIF>; }
            set { SetValue(SupportIFListProperty, value); }
        }
        public static readonly DependencyProperty SupportIFListProperty = RegisterDependency<List<SupportIF>>(nameof(SupportIFList));

        /// <summary>
        /// Only SupportIFList gets the change callback and a null default; any other name registers
        /// a plain property with default(T) and no callback.
        /// </summary>
        private static DependencyProperty RegisterDependency<T>(string propertyName)
        {
            // Dependencyを生成
            if(propertyName == nameof(SupportIFList))
            {
                return DependencyProperty.Register(propertyName, typeof(T),
                                                typeof(SelectIFForUniqueProductsView),
                                                new FrameworkPropertyMetadata(null,
                                                                              OnDependencyPropertyChanged));
            }
            return DependencyProperty.Register(propertyName, typeof(T),
                                                typeof(SelectIFForUniqueProductsView),
                                                new FrameworkPropertyMetadata(default(T)));
        }

        /// <summary>Dependency値変更時のイベントハンドラ
        /// </summary>
        /// <param name="obj">依存プロパティを持つDependencyObject</param>
        /// <param name="e">イベント引数情報</param>
        private static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var control = obj as SelectIFForUniqueProductsView;
            if (control != null &&
                e.Property.Name == nameof(SupportIFList))
            {
                // A null list, for example when the binding clears its value, adds nothing and
                // leaves existing controls in place.
                if(control.SupportIFList is null)
                {
                    return;
                }
                control.stackPanel.Children.Clear();
                for(int i = 0; i < control.SupportIFList.Count; i ++)
                {
                    // Controls are added in list order, so a list of three entries adds three
                    // SelectIFControl children, in that order, to the emptied stackPanel.
                    control.stackPanel.Children.Add(new SelectIFControl(control.SupportIFList[i]));
                }
            }
        }
    }
}
