/*
 * Shows a guided-setup page with a main animation, an ink animation, six ink pictures, an optional
 * combo box and a processing message. Each dependency property is registered through
 * RegisterDependency with one shared change callback. The constructor binds each one to a property
 * of the DataContext. When a bound value changes, OnDependencyPropertyChanged works out which
 * property changed from its name and updates the matching named XAML element. The combo box's
 * visibility and its selection together decide whether the footer's main button is enabled.
 */
using Selnevel.IJ.Setup.AppModel.Log;
using Selnevel.IJ.Setup.Utility;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Selnevel.IJ.EvleBex.WPF.View.Views
{
    /// <summary>
    /// SmartGSView.xaml の相互作用ロジック
    /// </summary>
    public partial class SmartGSView : UserControl
    {
        /// <summary>
        /// The MainAnimeImagePath dependency property
        /// </summary>
        public static readonly DependencyProperty MainAnimeImagePathProperty = RegisterDependency<string>("MainAnimeImagePath");

        /// <summary>
        /// The IkvAnimeImagePath dependency property
        /// </summary>
        public static readonly DependencyProperty IkvAnimeImagePathProperty = RegisterDependency<string>("IkvAnimeImagePath");

        /// <summary>
        /// The IsShowComboBox dependency property
        /// </summary>
        public static readonly DependencyProperty IsShowComboBoxProperty = RegisterDependency<bool>("IsShowComboBox");

        /// <summary>
        /// The IsShowProcessingStr dependency property
        /// </summary>
        public static readonly DependencyProperty IsShowProcessingStrProperty = RegisterDependency<bool>("IsShowProcessingStr");

        /// <summary>
        /// The IsFifthInkViewElementVisible dependency property
        /// </summary>
        public static readonly DependencyProperty IsFifthInkViewElementVisibleProperty = RegisterDependency<bool?>("IsFifthInkViewElementVisible");

        /// <summary>
        /// The IsSixthInkViewElementVisible dependency property
        /// </summary>
        public static readonly DependencyProperty IsSixthInkViewElementVisibleProperty = RegisterDependency<bool?>("IsSixthInkViewElementVisible");

        /// <summary>
        /// The FirstInkViewImagePath dependency property
        /// </summary>
        public static readonly DependencyProperty FirstInkViewImagePathProperty = RegisterDependency<string>("FirstInkViewImagePath");

        /// <summary>
        /// The SecondInkViewImagePath dependency property
        /// </summary>
        public static readonly DependencyProperty SecondInkViewImagePathProperty = RegisterDependency<string>("SecondInkViewImagePath");

        /// <summary>
        /// The ThirdInkViewImagePath dependency property
        /// </summary>
        public static readonly DependencyProperty ThirdInkViewImagePathProperty = RegisterDependency<string>("ThirdInkViewImagePath");

        /// <summary>
        /// The FourthInkViewImagePath dependency property
        /// </summary>
        public static readonly DependencyProperty FourthInkViewImagePathProperty = RegisterDependency<string>("FourthInkViewImagePath");

        /// <summary>
        /// The FifthInkViewImagePath dependency property
        /// </summary>
        public static readonly DependencyProperty FifthInkViewImagePathProperty = RegisterDependency<string>("FifthInkViewImagePath");

        /// <summary>
        /// The SixthInkViewImagePath dependency property
        /// </summary>
        public static readonly DependencyProperty SixthInkViewImagePathProperty = RegisterDependency<string>("SixthInkViewImagePath");

        /// <summary>
        /// The binding source for every property is the DataContext, so the view shows nothing
        /// until a DataContext with these property names is set.
        /// </summary>
        public SmartGSView()
        {
            // Runs first so the named elements that the change callback writes to exist before any
            // binding can deliver a value.
            InitializeComponent();
            // Binding Declare
            this.SetBinding(MainAnimeImagePathProperty, "MainAnimeImagePathStr");
            // The two animation paths bind to DataContext properties ending in Str. The rest use
            // nameof, which gives the same name as this view's property, so the DataContext must
            // expose a property with that exact name.
            this.SetBinding(IkvAnimeImagePathProperty, "IkvAnimeImagePathStr");
            this.SetBinding(IsShowProcessingStrProperty, nameof(this.IsShowProcessingStr));
            this.SetBinding(IsShowComboBoxProperty, nameof(this.IsShowComboBox));
            this.SetBinding(IsFifthInkViewElementVisibleProperty, nameof(this.IsFifthInkViewElementVisible));
            this.SetBinding(IsSixthInkViewElementVisibleProperty, nameof(this.IsSixthInkViewElementVisible));
            this.SetBinding(FirstInkViewImagePathProperty, nameof(this.FirstInkViewImagePath));
            this.SetBinding(SecondInkViewImagePathProperty, nameof(this.SecondInkViewImagePath));
            this.SetBinding(ThirdInkViewImagePathProperty, nameof(this.ThirdInkViewImagePath));
            this.SetBinding(FourthInkViewImagePathProperty, nameof(this.FourthInkViewImagePath));
            this.SetBinding(FifthInkViewImagePathProperty, nameof(this.FifthInkViewImagePath));
            this.SetBinding(SixthInkViewImagePathProperty, nameof(this.SixthInkViewImagePath));
        }

        /// <summary>
        /// Gets or sets MainAnimeImagePath
        /// </summary>
        public string MainAnimeImagePath
        {
            // Bindings write through SetValue and skip these CLR wrappers, so any reaction to a
            // change belongs in OnDependencyPropertyChanged and not in a setter here.
            get { return (string)GetValue(MainAnimeImagePathProperty); }
            set { SetValue(MainAnimeImagePathProperty, value); }
        }

        /// <summary>
        /// Gets or sets IkvAnimeImagePath
        /// </summary>
        public string IkvAnimeImagePath
        {
            get { return (string)GetValue(IkvAnimeImagePathProperty); }
            set { SetValue(IkvAnimeImagePathProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether isShowComboBox
        /// </summary>
        public bool IsShowComboBox
        {
            // Defaults to false, and WPF calls the change callback only when the value actually
            // changes. A bound false at startup therefore leaves the combo elements as the XAML
            // declares them until the value first becomes true.
            get { return (bool)GetValue(IsShowComboBoxProperty); }
            set { SetValue(IsShowComboBoxProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether isShowProcessingStr
        /// </summary>
        public bool IsShowProcessingStr
        {
            get { return (bool)GetValue(IsShowProcessingStrProperty); }
            set { SetValue(IsShowProcessingStrProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether fifth InkView element is Visible
        /// </summary>
        public bool? IsFifthInkViewElementVisible
        {
            // Nullable on purpose: in the callback, true shows the element, false hides it and
            // null leaves its visibility untouched.
            get { return (bool?)GetValue(IsFifthInkViewElementVisibleProperty); }
            set { SetValue(IsFifthInkViewElementVisibleProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether sixth InkView element is Visible
        /// </summary>
        public bool? IsSixthInkViewElementVisible
        {
            get { return (bool?)GetValue(IsSixthInkViewElementVisibleProperty); }
            set { SetValue(IsSixthInkViewElementVisibleProperty, value); }
        }

        /// <summary>
        /// Gets or sets firstInkView ImagePath
        /// </summary>
        public string FirstInkViewImagePath
        {
            get { return (string)GetValue(FirstInkViewImagePathProperty); }
            set { SetValue(FirstInkViewImagePathProperty, value); }
        }

        /// <summary>
        /// Gets or sets secondInkView ImagePath
        /// </summary>
        public string SecondInkViewImagePath
        {
            get { return (string)GetValue(SecondInkViewImagePathProperty); }
            set { SetValue(SecondInkViewImagePathProperty, value); }
        }

        /// <summary>
        /// Gets or sets thirdInkView ImagePath
        /// </summary>
        public string ThirdInkViewImagePath
        {
            get { return (string)GetValue(ThirdInkViewImagePathProperty); }
            set { SetValue(ThirdInkViewImagePathProperty, value); }
        }

        /// <summary>
        /// Gets or sets fourthInkView ImagePath
        /// </summary>
        public string FourthInkViewImagePath
        {
            get { return (string)GetValue(FourthInkViewImagePathProperty); }
            set { SetValue(FourthInkViewImagePathProperty, value); }
        }

        /// <summary>
        /// Gets or sets fifthInkView ImagePath
        /// </summary>
        public string FifthInkViewImagePath
        {
            get { return (string)GetValue(FifthInkViewImagePathProperty); }
            set { SetValue(FifthInkViewImagePathProperty, value); }
        }

        /// <summary>
        /// Gets or sets sixthInkView ImagePath
        /// </summary>
        public string SixthInkViewImagePath
        {
            get { return (string)GetValue(SixthInkViewImagePathProperty); }
            set { SetValue(SixthInkViewImagePathProperty, value); }
        }

        /// <summary>
        /// Register Dependency properties
        /// </summary>
        /// <typeparam name="T">the property type</typeparam>
        /// <param name="propertyName">the property name</param>
        /// <returns>the dependency property</returns>
        private static DependencyProperty RegisterDependency<T>(string propertyName)
        {
            // The default is default(T): null for the string paths and the nullable flags, false
            // for the plain bools. Because the callback runs only on real changes, a path that
            // starts null and stays null never runs the null branch in
            // OnDependencyPropertyChanged.
            return DependencyProperty.Register(propertyName, typeof(T), typeof(SmartGSView), new FrameworkPropertyMetadata(default(T), OnDependencyPropertyChanged));
        }

        /// <summary>
        /// 依存関係プロパティ変更時の処理
        /// </summary>
        /// <param name="obj">する側。</param>
        /// <param name="e">引数。</param>
        private static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared by all twelve properties. It gets the instance
            // from obj and then tests e.Property.Name against each property in turn, and at most
            // one test matches per call.
            SmartGSView rightView = obj as SmartGSView;
            if (rightView != null)
            {
                // Matching by name works only while the string given to RegisterDependency equals
                // the CLR property name that nameof produces. Renaming one without the other makes
                // the branch silently never run.
                if (e.Property.Name.Equals(nameof(rightView.MainAnimeImagePath)))
                {
                    // A non-null path sets the GIF and binds IsShowAnimation to the DataContext's
                    // IsPopupShow through BooleanToBooleanInverseConverter. A new binding is
                    // created on every path change, and SetBinding replaces the earlier binding on
                    // the same property.
                    if (rightView.MainAnimeImagePath != null)
                    {
                        rightView.mainAnimeImage.AnimationPath = rightView.MainAnimeImagePath;
                        rightView.mainAnimeImage.SetBinding(ShowAnimationGifBase.IsShowAnimationProperty, new Binding()
                        {
                            Path = new PropertyPath("IsPopupShow"),
                            Converter = new Converter.BooleanToBooleanInverseConverter()
                        });
                    }
                    else
                    {
                        // A null path turns the animation off directly; a later non-null path
                        // binds it again in the branch above.
                        rightView.mainAnimeImage.IsShowAnimation = false;
                    }
                }

                if (e.Property.Name.Equals(nameof(rightView.IkvAnimeImagePath)))
                {
                    if (rightView.IkvAnimeImagePath != null)
                    {
                        // Same steps as the main animation, applied to the ink animation element.
                        rightView.ikvAnimeImage.AnimationPath = rightView.IkvAnimeImagePath;
                        rightView.ikvAnimeImage.SetBinding(ShowAnimationGifBase.IsShowAnimationProperty, new Binding()
                        {
                            Path = new PropertyPath("IsPopupShow"),
                            Converter = new Converter.BooleanToBooleanInverseConverter()
                        });
                    }
                    else
                    {
                        rightView.ikvAnimeImage.IsShowAnimation = false;
                    }
                }

                // Showing the combo box also disables the footer's main button, and
                // ComboBox_SelectionChanged enables it once something is picked. For example, true
                // shows comboDefault and disables the button; picking index 2 collapses
                // comboDefault and enables it. Hiding the combo box enables the button at once.
                if (e.Property.Name.Equals(nameof(rightView.IsShowComboBox)))
                {
                    if (rightView.IsShowComboBox)
                    {
                        rightView.comboDefault.Visibility = Visibility.Visible;
                        rightView.comboBoxGrid.Visibility = Visibility.Visible;
                        rightView.commonFooter.IsMainButtonEnable = false;
                    }
                    else
                    {
                        rightView.comboDefault.Visibility = Visibility.Collapsed;
                        rightView.comboBoxGrid.Visibility = Visibility.Collapsed;
                        rightView.commonFooter.IsMainButtonEnable = true;
                    }
                }

                // Collapsed removes the processing text from layout entirely instead of leaving an
                // empty gap.
                if (e.Property.Name.Equals(nameof(rightView.IsShowProcessingStr)))
                {
                    if (rightView.IsShowProcessingStr)
                    {
                        rightView.processingStr.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        rightView.processingStr.Visibility = Visibility.Collapsed;
                    }
                }

                // The picture loads only if the path is non-null and the file exists; otherwise
                // the previous picture stays. File.Exists accepts relative paths but new
                // Uri(string) throws on them, so the path must be absolute.
                if (e.Property.Name.Equals(nameof(rightView.FirstInkViewImagePath)) && rightView.FirstInkViewImagePath != null && File.Exists(rightView.FirstInkViewImagePath))
                {
                    // UriSource has to be set between BeginInit and EndInit; EndInit is what
                    // starts the load from that Uri.
                    BitmapImage src = new BitmapImage();
                    src.BeginInit();
                    src.UriSource = new Uri(rightView.FirstInkViewImagePath);
                    src.EndInit();
                    rightView.firstIkvImage.Source = src;
                }

                // Same load pattern as the first picture, applied to the second image element.
                if (e.Property.Name.Equals(nameof(rightView.SecondInkViewImagePath)) && rightView.SecondInkViewImagePath != null && File.Exists(rightView.SecondInkViewImagePath))
                {
                    BitmapImage src = new BitmapImage();
                    src.BeginInit();
                    src.UriSource = new Uri(rightView.SecondInkViewImagePath);
                    src.EndInit();
                    rightView.secondIkvImage.Source = src;
                }

                // Same load pattern, applied to the third image element.
                if (e.Property.Name.Equals(nameof(rightView.ThirdInkViewImagePath)) && rightView.ThirdInkViewImagePath != null && File.Exists(rightView.ThirdInkViewImagePath))
                {
                    BitmapImage src = new BitmapImage();
                    src.BeginInit();
                    src.UriSource = new Uri(rightView.ThirdInkViewImagePath);
                    src.EndInit();
                    rightView.thirdIkvImage.Source = src;
                }

                // Same load pattern, applied to the fourth image element.
                if (e.Property.Name.Equals(nameof(rightView.FourthInkViewImagePath)) && rightView.FourthInkViewImagePath != null && File.Exists(rightView.FourthInkViewImagePath))
                {
                    BitmapImage src = new BitmapImage();
                    src.BeginInit();
                    src.UriSource = new Uri(rightView.FourthInkViewImagePath);
                    src.EndInit();
                    rightView.fourthIkvImage.Source = src;
                }

                // Same load pattern, applied to the fifth image element; whether that element
                // shows at all depends on IsFifthInkViewElementVisible.
                if (e.Property.Name.Equals(nameof(rightView.FifthInkViewImagePath)) && rightView.FifthInkViewImagePath != null && File.Exists(rightView.FifthInkViewImagePath))
                {
                    BitmapImage src = new BitmapImage();
                    src.BeginInit();
                    src.UriSource = new Uri(rightView.FifthInkViewImagePath);
                    src.EndInit();
                    rightView.fifthIkvImage.Source = src;
                }

                // Same load pattern, applied to the sixth image element, whose visibility depends
                // on IsSixthInkViewElementVisible.
                if (e.Property.Name.Equals(nameof(rightView.SixthInkViewImagePath)) && rightView.SixthInkViewImagePath != null && File.Exists(rightView.SixthInkViewImagePath))
                {
                    BitmapImage src = new BitmapImage();
                    src.BeginInit();
                    src.UriSource = new Uri(rightView.SixthInkViewImagePath);
                    src.EndInit();
                    rightView.sixthIkvImage.Source = src;
                }

                // true gives Visible, false gives Hidden, and null changes nothing. Hidden keeps
                // the element's layout space, so the other ink pictures don't shift when the fifth
                // one is hidden.
                if (e.Property.Name.Equals(nameof(rightView.IsFifthInkViewElementVisible)))
                {
                    if (rightView.IsFifthInkViewElementVisible == true)
                    {
                        rightView.fiveInkElement.Visibility = Visibility.Visible;
                    }
                    else if (rightView.IsFifthInkViewElementVisible == false)
                    {
                        rightView.fiveInkElement.Visibility = Visibility.Hidden;
                    }
                }

                // Same three-way rule as the fifth element: true shows it, false hides it while
                // keeping its space, null leaves it as it is.
                if (e.Property.Name.Equals(nameof(rightView.IsSixthInkViewElementVisible)))
                {
                    if (rightView.IsSixthInkViewElementVisible == true)
                    {
                        rightView.sixInkElement.Visibility = Visibility.Visible;
                    }
                    else if (rightView.IsSixthInkViewElementVisible == false)
                    {
                        rightView.sixInkElement.Visibility = Visibility.Hidden;
                    }
                }
            }
        }

        /// <summary>
        /// Handling when the selection changed
        /// </summary>
        /// <param name="sender">The sender obj</param>
        /// <param name="e">The args</param>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The test looks at sender, but the index is read from the named comboBox element, so
            // this handler follows that element's selection.
            if (sender is ComboBox)
            {
                // SelectedIndex is -1 when nothing is selected. The placeholder then shows again
                // and the main button stays off, matching the state set when the combo box is
                // first shown.
                if (comboBox.SelectedIndex == -1)
                {
                    this.comboDefault.Visibility = Visibility.Visible;
                    this.commonFooter.IsMainButtonEnable = false;
                }
                else
                {
                    this.comboDefault.Visibility = Visibility.Collapsed;
                    this.commonFooter.IsMainButtonEnable = true;
                }
            }
        }
    }
}
