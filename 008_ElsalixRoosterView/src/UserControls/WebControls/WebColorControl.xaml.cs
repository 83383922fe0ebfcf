/*
 * Wraps a colour picker and exposes the selected colour, the theme and custom flags, a theme brush
 * and a reset command as dependency properties. A new SelectedColor value is copied into the inner
 * colorPickerControl. Any change to UseTheme sets UseCustom to its opposite, so the flags stay
 * opposite whenever UseTheme is the one that changes.
 */
using System.CodeDom.Compiler;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
namespace Elsalix.Rooster.View.UserControls.WebControls
{
	public partial class WebColorControl : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Gray is the default. Each change is pushed to the inner picker, and the picker's choice
		/// comes back through its two-way binding (WebColorControl.xaml).
		/// </summary>
		public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color), typeof(WebColorControl), new FrameworkPropertyMetadata(Colors.Gray, new PropertyChangedCallback(OnSelectedColorChanged)));

		/// <summary>
		/// Defaults to true, matching UseCustom's false, since the callback does not run for the
		/// default value.
		/// </summary>
		public static readonly DependencyProperty UseThemeProperty = DependencyProperty.Register("UseTheme", typeof(bool), typeof(WebColorControl), new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnUseThemeChanged)));

		/// <summary>
		/// Has no callback, so setting UseCustom directly leaves UseTheme unchanged.
		/// </summary>
		public static readonly DependencyProperty UseCustomProperty = DependencyProperty.Register("UseCustom", typeof(bool), typeof(WebColorControl), new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty ThemeBrushProperty = DependencyProperty.Register("ThemeBrush", typeof(Brush), typeof(WebColorControl), new FrameworkPropertyMetadata(Brushes.Gray));

		/// <summary>
		/// Has no default command and no change callback.
		/// </summary>
		public static readonly DependencyProperty ResetColorCommandProperty = DependencyProperty.Register("ResetColorCommand", typeof(ICommand), typeof(WebColorControl), new FrameworkPropertyMetadata((PropertyChangedCallback)null));

		public Color SelectedColor
		{
			get
			{
				return (Color)base.GetValue(WebColorControl.SelectedColorProperty);
            }
			set
			{
				base.SetValue(WebColorControl.SelectedColorProperty, value);
			}
		}

		public bool UseTheme
		{
			get
			{
				return (bool)base.GetValue(WebColorControl.UseThemeProperty);
			}
			set
			{
				base.SetValue(WebColorControl.UseThemeProperty, value);
			}
		}

		public bool UseCustom
		{
			get
			{
				return (bool)base.GetValue(WebColorControl.UseCustomProperty);
			}
			set
			{
				base.SetValue(WebColorControl.UseCustomProperty, value);
			}
		}

		public Brush ThemeBrush
		{
			get
			{
				return (Brush)base.GetValue(WebColorControl.ThemeBrushProperty);
			}
			set
			{
				base.SetValue(WebColorControl.ThemeBrushProperty, value);
			}
		}

		public ICommand ResetColorCommand
		{
			get
			{
				return (ICommand)base.GetValue(WebColorControl.ResetColorCommandProperty);
			}
			set
			{
				base.SetValue(WebColorControl.ResetColorCommandProperty, value);
			}
		}

		public WebColorControl()
		{
			this.InitializeComponent();
        }

		private static void OnSelectedColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			WebColorControl item = o as WebColorControl;
			if (item != null)
			{
				// WPF calls this only when the effective value changes, so the Gray default itself
				// is never sent to the picker through this path.
				item.colorPickerControl.SelectedColor = (Color)e.NewValue;
            }
		}

		private static void OnUseThemeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			WebColorControl item = o as WebColorControl;
			if (item != null)
			{
				// For example, setting UseTheme to false makes UseCustom true.
				item.UseCustom = !(bool)e.NewValue;
			}
		}
	}
}
