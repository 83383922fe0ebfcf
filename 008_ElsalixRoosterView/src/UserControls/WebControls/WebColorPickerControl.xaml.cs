/*
 * Builds a drop-down palette of distinct colors and keeps a selected color in step with it. At
 * construction, setupColorCollections gathers every named Colors property except Transparent,
 * sixty colors from WebControlsUtil.GetThemeColor (six themes times ten element IDs) and three
 * fixed ARGB values, and addWebColor drops exact repeats. The list is sorted with ColorItem's hue,
 * then saturation, then brightness ordering, numbered from 1 and published as WebColors, and the
 * Gray entry becomes SelectedItem. Setting SelectedItem pushes its Color into the SelectedColor
 * dependency property, whose change callback finds the matching entry in WebColors and selects it
 * in comboboxPicker.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Reflection;
using GalaSoft.MvvmLight;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.UserControls.WebControls
{
    public partial class WebColorPickerControl : UserControl
    {
        /// <summary>
        /// Backing field for SelectedItem; it stays null until setupColorCollections reaches the
        /// Gray entry, and is replaced only when a different ColorItem is assigned.
        /// </summary>
        private ColorItem _colorItem;

        public WebColorPickerControl()
        {
            // The palette is built before InitializeComponent, so WebColors is already filled when
            // the markup loads. Choosing Gray here sets SelectedColor to its default value, so no
            // change callback runs and comboboxPicker, which does not exist yet at this point, is
            // never touched.
            setupColorCollections(true);
            InitializeComponent();
        }

        /// <summary>
        /// Assigned once, inside setupColorCollections; the control raises no change notice for
        /// this property, so later reassignment would not reach anything already bound to the old
        /// collection.
        /// </summary>
        public ObservableCollection<ColorItem> WebColors { get; private set; }

        /// <summary>
        /// Selecting an item drives SelectedColor; the reverse path (SelectedColor to combo box)
        /// goes through OnSelectedColorChanged rather than through this field.
        /// </summary>
        public ColorItem SelectedItem
        {
            get { return _colorItem; }
            set 
            {
                if (_colorItem != value)
                {
                    _colorItem = value;
                    // Writing the dependency property only fires OnSelectedColorChanged when the
                    // color differs from the current value, e.g. Gray over the Gray default does
                    // nothing.
                    SelectedColor = _colorItem.Color;
                }
            }
        }

        /// <summary>
        /// CLR wrapper over SelectedColorProperty; it starts as Colors.Gray, the default given in
        /// the metadata below.
        /// </summary>
        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        // Using a DependencyProperty as the backing store for SelectedColor.
        //This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectedColorProperty =
          DependencyProperty.Register("SelectedColor", typeof(Color),
            typeof(WebColorPickerControl), new FrameworkPropertyMetadata(
              Colors.Gray, new PropertyChangedCallback(OnSelectedColorChanged)
            ));

        // Respond to Changes of this property.
        //Keeps the SelectedItem in synch if you change Color via assignment
        private static void OnSelectedColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // The cast yields null for any other owner type, and the method then does nothing.
            WebColorPickerControl palette = o as WebColorPickerControl;

            if (palette != null)
            {
                // look for a color that matches the new color and select that item
                foreach (ColorItem item in palette.WebColors)
                {
                    // Make sure they match.
                    if (item.Color.Equals(palette.SelectedColor))
                    {
                        // This sets the combo box's own selection, not _colorItem. A color that is
                        // not in WebColors leaves the combo box selection unchanged. Because
                        // addWebColor removes repeats, at most one entry can match, and returning
                        // here stops the scan.
                        palette.comboboxPicker.SelectedItem = item;
                        return;
                    }
                }
            }
      }

        //Main startup method.
        private void setupColorCollections(bool sortColors)
        {
            // Working list in insertion order; it is copied into WebColors only after every color
            // has been added and, optionally, sorted.
            List<ColorItem> baseWebColors = new List<ColorItem>();  

            // Get Theme & Color Library colors.
            PropertyInfo[] propertyInfos = typeof(Colors).GetProperties();  
            // Public static properties of Colors are read by reflection, so every named color
            // enters the list without being written out by hand.
            foreach (PropertyInfo propertyInfo in propertyInfos)  
            {
                // Transparent is skipped by name, so the palette never offers it.
                if (!propertyInfo.Name.Equals("Transparent"))
                {
                    // The properties are static, so GetValue is called with a null target and no
                    // index arguments.
                    addWebColor(baseWebColors, new ColorItem{Color = (Color)propertyInfo.GetValue(null, null)});
                }
            }

            // Manually add a few because they seem to be missing
            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITE, WEB_ELEMENT_COLOR_ID.Foreground)
                });

            // Each of the six themes (WHITE, GRAY, WHITEGRAY, DARK, DARKGRAY, DARKDARK) is asked
            // for the same ten element IDs, in the same order. Any result whose color equals a
            // named color or an earlier theme color is dropped by addWebColor, so the final count
            // is at most sixty above the named colors.
            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITE, WEB_ELEMENT_COLOR_ID.LineChartSeries1)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITE, WEB_ELEMENT_COLOR_ID.MeterOutline)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITE, WEB_ELEMENT_COLOR_ID.NumberOff)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITE, WEB_ELEMENT_COLOR_ID.PanelBorder)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITE, WEB_ELEMENT_COLOR_ID.Border)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITE, WEB_ELEMENT_COLOR_ID.TextboxBorder)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITE, WEB_ELEMENT_COLOR_ID.Major)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITE, WEB_ELEMENT_COLOR_ID.Minor)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITE, WEB_ELEMENT_COLOR_ID.Accent)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.GRAY, WEB_ELEMENT_COLOR_ID.Foreground)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.GRAY, WEB_ELEMENT_COLOR_ID.LineChartSeries1)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.GRAY, WEB_ELEMENT_COLOR_ID.MeterOutline)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.GRAY, WEB_ELEMENT_COLOR_ID.NumberOff)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.GRAY, WEB_ELEMENT_COLOR_ID.PanelBorder)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.GRAY, WEB_ELEMENT_COLOR_ID.Border)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.GRAY, WEB_ELEMENT_COLOR_ID.TextboxBorder)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.GRAY, WEB_ELEMENT_COLOR_ID.Major)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.GRAY, WEB_ELEMENT_COLOR_ID.Minor)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.GRAY, WEB_ELEMENT_COLOR_ID.Accent)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITEGRAY, WEB_ELEMENT_COLOR_ID.Foreground)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITEGRAY, WEB_ELEMENT_COLOR_ID.LineChartSeries1)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITEGRAY, WEB_ELEMENT_COLOR_ID.MeterOutline)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITEGRAY, WEB_ELEMENT_COLOR_ID.NumberOff)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITEGRAY, WEB_ELEMENT_COLOR_ID.PanelBorder)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITEGRAY, WEB_ELEMENT_COLOR_ID.Border)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITEGRAY, WEB_ELEMENT_COLOR_ID.TextboxBorder)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITEGRAY, WEB_ELEMENT_COLOR_ID.Major)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITEGRAY, WEB_ELEMENT_COLOR_ID.Minor)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.WHITEGRAY, WEB_ELEMENT_COLOR_ID.Accent)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARK, WEB_ELEMENT_COLOR_ID.Foreground)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARK, WEB_ELEMENT_COLOR_ID.LineChartSeries1)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARK, WEB_ELEMENT_COLOR_ID.MeterOutline)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARK, WEB_ELEMENT_COLOR_ID.NumberOff)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARK, WEB_ELEMENT_COLOR_ID.PanelBorder)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARK, WEB_ELEMENT_COLOR_ID.Border)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARK, WEB_ELEMENT_COLOR_ID.TextboxBorder)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARK, WEB_ELEMENT_COLOR_ID.Major)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARK, WEB_ELEMENT_COLOR_ID.Minor)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARK, WEB_ELEMENT_COLOR_ID.Accent)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKGRAY, WEB_ELEMENT_COLOR_ID.Foreground)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKGRAY, WEB_ELEMENT_COLOR_ID.LineChartSeries1)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKGRAY, WEB_ELEMENT_COLOR_ID.MeterOutline)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKGRAY, WEB_ELEMENT_COLOR_ID.NumberOff)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKGRAY, WEB_ELEMENT_COLOR_ID.PanelBorder)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKGRAY, WEB_ELEMENT_COLOR_ID.Border)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKGRAY, WEB_ELEMENT_COLOR_ID.TextboxBorder)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKGRAY, WEB_ELEMENT_COLOR_ID.Major)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKGRAY, WEB_ELEMENT_COLOR_ID.Minor)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKGRAY, WEB_ELEMENT_COLOR_ID.Accent)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKDARK, WEB_ELEMENT_COLOR_ID.Foreground)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKDARK, WEB_ELEMENT_COLOR_ID.LineChartSeries1)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKDARK, WEB_ELEMENT_COLOR_ID.MeterOutline)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKDARK, WEB_ELEMENT_COLOR_ID.NumberOff)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKDARK, WEB_ELEMENT_COLOR_ID.PanelBorder)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKDARK, WEB_ELEMENT_COLOR_ID.Border)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKDARK, WEB_ELEMENT_COLOR_ID.TextboxBorder)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKDARK, WEB_ELEMENT_COLOR_ID.Major)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKDARK, WEB_ELEMENT_COLOR_ID.Minor)
                });

            addWebColor(baseWebColors, new ColorItem
                {
                    Color = WebControlsUtil.GetThemeColor(WEB_THEME.DARKDARK, WEB_ELEMENT_COLOR_ID.Accent)
                });

            // Add a few extravagant colors
            addWebColor(baseWebColors, new ColorItem{ Color = Color.FromArgb(255, 215, 218, 222)});
            
            // Three fixed colors, each with alpha 255, added after all the theme colors; they pass
            // through the same duplicate check.
            addWebColor(baseWebColors, new ColorItem { Color = Color.FromArgb(255, 033, 083, 048)});
            
            addWebColor(baseWebColors, new ColorItem { Color = Color.FromArgb(255, 000, 102, 153)});

            // Sort
            if (sortColors)
            {
                // OrderBy with the item itself as key uses the default comparer, which calls
                // ColorItem.CompareTo. Since OrderBy is stable, items that compare equal on hue,
                // saturation and brightness keep their insertion order, named colors first.
                var sortedColors = baseWebColors.OrderBy(item => item);
                WebColors = new ObservableCollection<ColorItem>(sortedColors);
            }
            else
            {
                // Only reached when sortColors is false; the constructor always passes true.
                WebColors = new ObservableCollection<ColorItem>(baseWebColors);
            }

            // ItemIndex is 1-based and follows the final display order, so the first sorted item
            // gets 1, the second 2, and so on.
            var index = 1;
            foreach (var webColor in WebColors)
            {
                // Indexes are assigned after sorting, so they describe positions in WebColors and
                // not the order in which the colors were added.
                webColor.ItemIndex = index++;
                if (webColor.Color.Equals(Colors.Gray))
                {
                    // Gray is in the list because it is a named color, and only one entry can
                    // equal it after duplicate removal, so this runs once. It goes through the
                    // SelectedItem setter, which also writes SelectedColor.
                    SelectedItem = webColor;
                }
            }
        }

        /// <summary>
        /// Appends colorItem only when no existing entry has an equal Color. Each call scans the
        /// whole list, so building the palette costs roughly the square of its length. The first
        /// color added wins, and later equal colors are discarded.
        /// </summary>
        private void addWebColor(List<ColorItem> baseWebColors, ColorItem colorItem, bool noDupes = true)
        {
            bool isDupe = false;
            foreach (var curItem in baseWebColors)
            {
                // Exact Color equality decides duplication; two colors that differ in any channel
                // are both kept.
                if (curItem.Color == colorItem.Color)
                {
                    isDupe = true;
                    break;
                }
            }

            if (!isDupe)
            {
                baseWebColors.Add(colorItem);
            }
        }
    }

    /// <summary>
    /// Observable palette entry: the combo box can show Brush, and the sort in
    /// setupColorCollections relies on CompareTo.
    /// </summary>
    public class ColorItem : ViewModelBase, IComparable
    {
        private int _itemIndex;
        private Color _color;
        private Brush _brush;

        /// <summary>
        /// Set by setupColorCollections after sorting; the change notice is raised on every set,
        /// even when the value is the same.
        /// </summary>
        public int ItemIndex
        {
            get { return _itemIndex; }
            set
            {
                _itemIndex = value;
                RaisePropertyChanged("ItemIndex");
            }
        }

        public Color Color
        {
            get { return _color; }
            set
            {
                // The notice is raised even when the new color equals the old one.
                _color = value;
                RaisePropertyChanged("Color");

                // Every Color assignment creates a new SolidColorBrush, so Brush always follows
                // Color and raises its own change notice. Setting Brush directly does not change
                // Color.
                Brush = new SolidColorBrush(_color);
            }
        }

        /// <summary>
        /// Normally written only by the Color setter.
        /// </summary>
        public Brush Brush
        {
            get { return _brush; }
            set
            {
                _brush = value;
                RaisePropertyChanged("Brush");
            }
        }

        public int CompareTo(Object obj)
        {
            // obj must be a ColorItem; the cast throws for any other type, and a null argument
            // fails when its Color is read.
            return Compare(Color, ((ColorItem)obj).Color);
        }

        /// <summary>
        /// Orders two colors by hue, then saturation, then brightness, as returned by ColorHelper,
        /// and returns -1, 1 or 0. All six values are computed before any comparison, even when hue
        /// alone decides.
        /// </summary>
        public int Compare(Color x, Color y)
        {
            float saturation1 = ColorHelper.GetSaturation(x);
            float saturation2 = ColorHelper.GetSaturation(y);
            float hue1 = ColorHelper.GetHue(x);
            float hue2 = ColorHelper.GetHue(y);
            float brightness1 = ColorHelper.GetBrightness(x);
            float brightness2 = ColorHelper.GetBrightness(y);

            // Hue is checked first, so any color with a lower hue sorts earlier, whatever its
            // saturation or brightness.
            if (hue1 < hue2)
            {
                return -1;
            }

            if (hue1 > hue2)
            {
                return 1;
            }

            // Saturation is only reached when both hues are exactly equal as floats.
            if (saturation1 < saturation2)
            {
                return -1;
            }

            if (saturation1 > saturation2)
            {
                return 1;
            }

            // Brightness breaks the last tie: with equal hue and saturation, a brightness of 0.3
            // against 0.6 returns -1.
            if (brightness1 < brightness2)
            {
                return -1;
            }

            if (brightness1 > brightness2)
            {
                return 1;
            }

            // Returning 0 means equal on all three measures, so the stable sort keeps their
            // insertion order.
            return 0;
        }
    }
}
