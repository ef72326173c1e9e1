/*
 * Caution popup that builds its body from the caution sets in the data context's
 * SmartGSCautionSetList. Whenever the list property changes, each set adds a message text block, a
 * fixed-size picture, or both to the stack panel, with the message first. On load, the popup
 * button gets keyboard focus.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Selnevel.IJ.EvleBex.WPF.ViewModel.VMInterfaces;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews {
    /// <summary>
    /// Interaction logic for SmartGSCautionPopupView.xaml
    /// </summary>
    public partial class SmartGSCautionPopupView {
        /// <summary>
        /// CautionSetList
        /// </summary>
        public static readonly DependencyProperty CautionSetListProperty = RegisterDependency<List<ISmartGSCautionSet>>("CautionSetList");

        public SmartGSCautionPopupView() {
            this.InitializeComponent();

            // The binding supplies the list from the view model, and the change callback, not the
            // XAML, turns it into visual children.
            this.SetBinding(CautionSetListProperty, "SmartGSCautionSetList");
            this.Loaded += SmartGSCautionPopupView_Loaded;
        }

        private void SmartGSCautionPopupView_Loaded(object sender, RoutedEventArgs e) {
            Keyboard.Focus(this.popupButton);
        }

        public List<ISmartGSCautionSet> CautionSetList {
            get { return (List<ISmartGSCautionSet>)GetValue(CautionSetListProperty); }
            set { SetValue(CautionSetListProperty, value); }
        }

        /// <summary>
        /// register dependency property.
        /// </summary>
        /// <typeparam name="T">T</typeparam>
        /// <param name="propertyName">propertyName</param>
        /// <returns>returns dependency property</returns>
        static DependencyProperty RegisterDependency<T>(string propertyName) {
            // The list property defaults to null, and every change goes through
            // OnDependencyPropertyChanged.
            return DependencyProperty.Register(propertyName, typeof(T), typeof(SmartGSCautionPopupView), new FrameworkPropertyMetadata(default(T), OnDependencyPropertyChanged));
        }

        /// <summary>
        /// when dependency property has been changed, this method is called.
        /// </summary>
        /// <param name="obj">dependency object</param>
        /// <param name="e">event argument</param>
        private static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
            var view = obj as SmartGSCautionPopupView;
            if (view != null && e.Property.Name == "CautionSetList") {
                // A null list adds nothing; new children are appended after whatever stackPanel
                // already holds, in list order.
                if (view.CautionSetList != null) {
                    foreach (ISmartGSCautionSet set in view.CautionSetList) {
                        // Either field may be null, so a set can yield text only, a picture only,
                        // both or nothing; each item gets a 20-unit bottom margin for spacing.
                        if (set.Message != null) {
                            var textBlock = new TextBlock {Text = set.Message, Margin = new Thickness(0,0,0,20)};
                            view.stackPanel.Children.Add(textBlock);
                        }
                        if (set.ImagePath != null) {
                            var image = new BitmapImage();
                            // UriSource has to be set between BeginInit and EndInit; the Uri
                            // constructor throws on a relative string, so ImagePath must be an
                            // absolute path or URI.
                            image.BeginInit();
                            image.UriSource = new System.Uri(set.ImagePath);
                            image.EndInit();
                            // Pictures are drawn at 320 by 240 and left-aligned, whatever their
                            // own size.
                            var smartGSCautionImage = new Image() {Source = image, Width = 320, Height = 240, HorizontalAlignment = HorizontalAlignment.Left, Margin = new Thickness(0, 0, 0, 20)};
                            view.stackPanel.Children.Add(smartGSCautionImage);
                        }
                    }
                }
            }
        }
    }
}
