using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Reflection;
using GalaSoft.MvvmLight;
using Elsalix.BridaNix.Utilities;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.BridaNix.Controls
{
	/// <summary>
	/// Interaction logic for StandardColorPickerControl.xaml
	/// </summary>
	public partial class StandardColorPickerControl : UserControl
	{
		public StandardColorPickerControl()
		{
			// The collections are built first so the ComboBox's bindings to StandardColors and
			// SelectedItem find a filled list with Gray selected when InitializeComponent loads
			// the XAML.
			setupColorCollections(true);
			InitializeComponent();
		}

		public ObservableCollection<ColorItem> StandardColors { get; private set; }

		private ColorItem _colorItem;
		public ColorItem SelectedItem
		{
			get { return _colorItem; }
			set 
			{
				if (_colorItem != value)
				{
					_colorItem = value;
					// A null value throws here, because _colorItem.Color is read with no null
					// check.
					SelectedColor = _colorItem.Color;
				}
			}
		}

		public Color SelectedColor
		{
			get { return (Color)GetValue(SelectedColorProperty); }
			set { SetValue(SelectedColorProperty, value); }
		}

		// Using a DependencyProperty as the backing store for Color.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty SelectedColorProperty =
			DependencyProperty.Register("SelectedColor", typeof(Color), typeof(StandardColorPickerControl), new FrameworkPropertyMetadata(Colors.Gray, OnSelectedColorChanged));

		private static void OnSelectedColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			StandardColorPickerControl control = o as StandardColorPickerControl;
			if (control != null)
			{
				foreach (var item in control.StandardColors)
				{
					// If no entry matches the new colour, the ComboBox keeps its previous
					// selection while SelectedColor holds the unmatched value.
					if (item.Color.Equals(control.SelectedColor))
					{
						control.comboboxPicker.SelectedItem = item;
						break;
					}
				}
			}
		}

		private void setupColorCollections(bool sortColors)
		{
			List<ColorItem> standardColors = new List<ColorItem>();
			PropertyInfo[] propertyInfos = typeof(Colors).GetProperties();
			ColorItem transparentColor = null;
			foreach (PropertyInfo propertyInfo in propertyInfos)
			{
				if (!String.Equals(propertyInfo.Name, "Transparent"))
				{
					ColorItem color = new ColorItem()
					{
						Color = (Color)propertyInfo.GetValue(null, null),
						Name = propertyInfo.Name,
					};
					// Two items were repeated in the referenced class so we make sure to skip duplicate items
					if (!standardColors.Any(existing => existing.Color.Equals(color.Color)))
					{
						standardColors.Add(color);
					}
				}
				else
				{
					transparentColor = new ColorItem()
					{
						Color = (Color)propertyInfo.GetValue(null, null),
						Name = propertyInfo.Name,
					};
				}
			}
			standardColors.Add(new ColorItem() { Color = Color.FromArgb(255, 215, 218, 222), Name = SH.Get("RFUI.String.Colors.Alpine") });
			standardColors.Add(new ColorItem() { Color = Color.FromArgb(255, 33, 83, 48), Name = SH.Get("RFUI.String.Colors.Evergreen") });
			standardColors.Add(new ColorItem() { Color = Color.FromArgb(255, 0, 102, 153), Name = SH.Get("RFUI.String.Colors.ElsalixBlue") });

			if (sortColors)
			{
				// OrderBy(item => item) sorts through ColorItem's IComparable, so the three custom
				// shades are placed among the standard colours by hue rather than kept at the end.
				var sortedColors = standardColors.OrderBy(item => item);
				StandardColors = new ObservableCollection<ColorItem>(sortedColors);
			}
			else
			{
				StandardColors = new ObservableCollection<ColorItem>(standardColors);
			}

			// Transparent is kept out of sorting and added last, so it always comes after every
			// other colour, sorted or not.
			if (transparentColor != null)
			{
				StandardColors.Add(transparentColor);
			}
			// ItemIndex is 1-based and follows display order, so it is assigned only after sorting
			// and after Transparent is appended last.
			int index = 1;
			foreach (ColorItem item in StandardColors)
			{
				item.ItemIndex = index++;
				if (item.Color.Equals(Colors.Gray))
				{
					// SelectedItem is set directly here because comboboxPicker does not exist yet,
					// and the SelectedColor change callback would reach it through the name.
					SelectedItem = item;
				}
			}
		}
	}

	public class ColorItem : ViewModelBase, IComparable
	{

		#region Name

		private string _name = null;

		/// <summary>
		/// Gets/sets the value of the <see cref="Name" />
		/// property.
		/// Changes to that property's value raise the PropertyChanged event. 
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}

			set
			{
				_name = value;
				RaisePropertyChanged("Name");
			}
		}

		#endregion

		#region Color

		private Color _color;

		/// <summary>
		/// Gets/sets the value of the <see cref="Color" />
		/// property.
		/// Changes to that property's value raise the PropertyChanged event. 
		/// </summary>
		public Color Color
		{
			get
			{
				return _color;
			}

			set
			{
				_color = value;
				RaisePropertyChanged("Color");
				// Brush is rebuilt on each Color change, so the swatch in the item template always
				// matches Color.
				Brush = new SolidColorBrush(_color);
			}
		}

		#endregion

		#region Brush

		private Brush _brush = null;

		/// <summary>
		/// Gets/sets the value of the <see cref="Brush" />
		/// property.
		/// Changes to that property's value raise the PropertyChanged event. 
		/// </summary>
		public Brush Brush
		{
			get
			{
				return _brush;
			}

			set
			{
				_brush = value;
				RaisePropertyChanged("Brush");
			}
		}

		#endregion

		#region ItemIndex

		private int _itemIndex = 0;

		/// <summary>
		/// Gets/sets the value of the <see cref="ItemIndex" />
		/// property.
		/// Changes to that property's value raise the PropertyChanged event. 
		/// </summary>
		public int ItemIndex
		{
			get
			{
				return _itemIndex;
			}

			set
			{
				_itemIndex = value;
				RaisePropertyChanged("ItemIndex");
			}
		}

		#endregion



		public int CompareTo(object obj)
		{
			// Throws if obj is not a ColorItem, and also on null, since the cast succeeds and
			// Color is then read from null.
			return Compare(Color, ((ColorItem)obj).Color);
		}

		public int Compare(Color x, Color y)
		{
			float x_sat = ColorHelper.GetSaturation(x);
			float y_sat = ColorHelper.GetSaturation(y);
			float x_hue = ColorHelper.GetHue(x);
			float y_hue = ColorHelper.GetHue(y);
			float x_lum = ColorHelper.GetBrightness(x);
			float y_lum = ColorHelper.GetBrightness(y);

			// Sorting is by hue, then saturation, then brightness. Colours equal on all three
			// compare as 0, and their order after OrderBy follows the order of the Colors
			// properties, since OrderBy is stable.
			if (x_hue < y_hue)
				return -1;
			if (x_hue > y_hue)
				return 1;

			if (x_sat < y_sat)
				return -1;
			if (x_sat > y_sat)
				return 1;

			if (x_lum < y_lum)
				return -1;
			if (x_lum > y_lum)
				return 1;

			return 0;
		}

	}
}
