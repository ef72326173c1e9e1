/*
 * Shared wireless network picker: a combo box of networks plus a password typed either into a
 * masked PasswordBox or a plain TextBox, with a checkbox that swaps which one is shown. Both
 * password boxes are kept equal on every change, and input containing characters outside printable
 * ASCII is rejected. A bound IsCheckingPassword flag from the data context disables all inputs
 * while a password check runs, and a small busy GIF is loaded from beside the executable.
 */
using System.Text.RegularExpressions;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Selnevel.IJ.EvleBex.WPF.View.Views;

namespace Selnevel.IJ.EvleBex.WPF.View.PopupViews {
    /// <summary>
    /// Interaction logic for SelectSsidPopupViewBase.xaml
    /// </summary>
    public partial class SelectSsidPopupViewBase {
        /// <summary>
        /// IsCheckingPassword
        /// </summary>
        public static readonly DependencyProperty IsCheckingPasswordProperty = RegisterDependency<bool>("IsCheckingPassword");

        /// <summary>
        /// IsCheckingPassword
        /// </summary>
        public bool IsCheckingPassword {
            get { return (bool)this.GetValue(IsCheckingPasswordProperty); }
            set { this.SetValue(IsCheckingPasswordProperty, value); }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SelectSsidPopupViewBase() {
            this.InitializeComponent();

            // Binds the flag to the data context's IsCheckingPassword, so the view model decides
            // when inputs are locked and the change callback toggles the controls.
            this.SetBinding(IsCheckingPasswordProperty, "IsCheckingPassword");

            gifAnimation.AnimationPath = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Resource", "IMG", "SmallProcessing.gif");
        }

        /// <summary>
        /// Dispose Managed Resources.
        /// </summary>
        protected override void DisposeManagedResources() {
            gifAnimation?.Dispose();
        }

        /// <summary>
        /// Dispose Unmanaged Resources.
        /// </summary>
        protected override void DisposeUnmanagedResources() {
            
        }

        /// <summary>
        /// register dependency property.
        /// </summary>
        /// <typeparam name="T">T</typeparam>
        /// <param name="propertyName">propertyName</param>
        /// <returns>returns dependency property</returns>
        static DependencyProperty RegisterDependency<T>(string propertyName) {
            // Every property registered here defaults to default(T), false for bool, and sends
            // changes to OnDependencyPropertyChanged, which filters by property name.
            return DependencyProperty.Register(propertyName, typeof(T), typeof(SelectSsidPopupViewBase), new FrameworkPropertyMetadata(default(T), OnDependencyPropertyChanged));
        }

        /// <summary>
        /// when dependency property has been changed, this method is called.
        /// </summary>
        /// <param name="obj">dependency object</param>
        /// <param name="e">event argument</param>
        private static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
            var view = obj as SelectSsidPopupViewBase;
            // WPF raises this only when the value actually changes, so the inputs start enabled
            // under the default false and flip together on each transition.
            if(view != null && e.Property.Name == "IsCheckingPassword") {
                // While a check is in progress, the network list, both password boxes and the
                // show-password checkbox are disabled so the entered values cannot change under
                // it.
                if(view.IsCheckingPassword) {
                    view.comboBox.IsEnabled = false;
                    view.maskPass.IsEnabled = false;
                    view.unMaskPass.IsEnabled = false;
                    view.checkBox.IsEnabled = false;
                } else {
                    view.comboBox.IsEnabled = true;
                    view.maskPass.IsEnabled = true;
                    view.unMaskPass.IsEnabled = true;
                    view.checkBox.IsEnabled = true;
                }
            }
        }

        #region EventHandler
        /// <summary>
        /// Only one password box is visible at a time: checked shows the plain TextBox, unchecked
        /// or indeterminate shows the masked PasswordBox; both hold the same text, so switching
        /// loses nothing.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e) {
            CheckBox checkbox = sender as CheckBox;
            if(checkbox != null) {
                if(checkbox.IsChecked == true) {
                    this.unMaskPass.Visibility = System.Windows.Visibility.Visible;
                    this.maskPass.Visibility = System.Windows.Visibility.Collapsed;
                } else {
                    this.unMaskPass.Visibility = System.Windows.Visibility.Collapsed;
                    this.maskPass.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Handles changes from either password box, choosing the branch by sender type; each
        /// branch first undoes input containing a character outside the space-to-tilde range by
        /// restoring the other box's value, then copies its own value across.
        /// </summary>
        private void UnMaskPass_TextChanged(object sender, RoutedEventArgs e) {
            if(sender is TextBox) {
                // Example: typing "é" into the plain box makes the regex match, so the text
                // reverts to the masked password, which still holds the last accepted value, and
                // the check below then finds nothing to copy.
                if (!string.IsNullOrEmpty(this.unMaskPass.Text) && Regex.IsMatch(this.unMaskPass.Text, "[^ -~]")) {
                    this.unMaskPass.Text = this.maskPass.Password;
                }

                // synchronize.
                if(this.maskPass.Password != this.unMaskPass.Text) {
                    // Copying only when the values differ means that if the other box's change
                    // event comes back here, it finds them equal and the exchange stops.
                    this.maskPass.Password = this.unMaskPass.Text;
                }
            }
            // Mirror of the branch above for the masked box, with the plain TextBox as both the
            // fallback and the sync target.
            if(sender is PasswordBox) {
                if (!string.IsNullOrEmpty(this.maskPass.Password) && Regex.IsMatch(this.maskPass.Password, "[^ -~]")) {
                    this.maskPass.Password = this.unMaskPass.Text;
                }

                // synchronize.
                if(this.unMaskPass.Text != this.maskPass.Password) {
                    this.unMaskPass.Text = this.maskPass.Password;
                }
            }
        }

        /// <summary>
        /// Hides the comboDefault element once any network is selected; nothing in this view shows
        /// it again.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if(sender is ComboBox) {
                this.comboDefault.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        #endregion
    }
}
