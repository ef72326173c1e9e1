/*
 * Connection-choice tile with two ways of being set up. The parameterless constructor copies
 * RadioButtonText and ImagePath into the UI on Loaded, so those must be set before then, for
 * example in markup. The SupportIF constructor fills in the text and picture at once. It also
 * binds IsCheckedRadio two-way to SelectedIF through EnumBooleanConverter, so checking the tile
 * writes the matching interface back.
 */
using Selnevel.IJ.EvleBex.WPF.View.Converter;
using Selnevel.IJ.EvleBex.WPF.View.Views;
using Selnevel.IJ.EvleBex.WPF.ViewModel.Properties;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Selnevel.IJ.EvleBex.WPF.View.MyUserControl
{
    public partial class SelectIFControl : DirectionFocusUserControl
	{
        /// <summary>
        /// Registered through RegisterDependency, which gives this property a default of false.
        /// </summary>
        public static readonly DependencyProperty IsCheckedRadioProperty = RegisterDependency<bool>(nameof(IsCheckedRadio));

		public SelectIFControl()
        {
            InitializeComponent();
            this.Loaded += SelectIFWirelessControl_Loaded;

		}

		public SelectIFControl(SupportIF supportIF)
        {
            InitializeComponent();
            SetUIForIF(supportIF);
        }

		private void SelectIFWirelessControl_Loaded(object sender, RoutedEventArgs e)
		{
			this.radioButtonText.Text = this.RadioButtonText;
            // ImagePath must be a non-null relative URI, because new Uri throws on null.
            this.image.Source = new BitmapImage(new Uri(this.ImagePath, UriKind.Relative));
        }

        public bool IsCheckedRadio
        {
            get { return (bool)GetValue(IsCheckedRadioProperty); }
            set { SetValue(IsCheckedRadioProperty, value); }
        }

        public string RadioButtonText { get; set; }

		public string ImagePath { get; set; }

		private void SetUIForIF(SupportIF supportIF)
		{
			// The binding has no Source, so SelectedIF is resolved on this control's DataContext,
			// and the converter parameter names the enum value that maps to true.
			Binding radioButtonBind = new Binding("SelectedIF")
			{
				Mode = BindingMode.TwoWay,
				Converter = new EnumBooleanConverter()
			};

			// For any other SupportIF, the text, image and parameter stay unset, but the binding
			// is still applied below.
			if (supportIF == SupportIF.Inf)
			{
				radioButtonBind.ConverterParameter = "Wifi";
				this.radioButtonText.Text = WPF.View.Properties.Resources.MSID_LABEL_009;
				this.image.Source = new BitmapImage(new Uri("../Resources/SelectIFWirelessInfra.png", UriKind.Relative));
			}
			else if (supportIF == SupportIF.Lan)
			{
				radioButtonBind.ConverterParameter = "WiredLan";
				this.radioButtonText.Text = WPF.View.Properties.Resources.MSID_LABEL_010;
				this.image.Source = new BitmapImage(new Uri("../Resources/SelectIFWired.png", UriKind.Relative));
			}
			else if (supportIF == SupportIF.Usb)
			{
				radioButtonBind.ConverterParameter = "Usb";
				this.radioButtonText.Text = WPF.View.Properties.Resources.MSID_LABEL_011;
				this.image.Source = new BitmapImage(new Uri("../Resources/SelectIFUSB.png", UriKind.Relative));
			}

			this.SetBinding(IsCheckedRadioProperty, radioButtonBind);
		}

		private static DependencyProperty RegisterDependency<T>(string propertyName)
		{
			// For IsCheckedRadio the default is given explicitly as false, which equals
			// default(bool); any other name gets default(T).
			if(propertyName == nameof(IsCheckedRadio))
			{ 
				FrameworkPropertyMetadata metadata = new FrameworkPropertyMetadata(false);
				return DependencyProperty.Register(propertyName, typeof(T), typeof(SelectIFControl), metadata);
			}
			else
			{ 
				FrameworkPropertyMetadata metadata = new FrameworkPropertyMetadata(default(T));
				return DependencyProperty.Register(propertyName, typeof(T), typeof(SelectIFControl), metadata);
			}
		}
	}
}
