/*
 * Shows the label editor for a control item and passes a display item type to its NameControl each
 * time its data context changes.
 */
using Elsalix.Rooster.ViewModel.Enums;
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// Interaction logic for LabelControl.xaml
    /// </summary>
    public partial class LabelControl : UserControl
    {
        DISPLAY_ITEM_TYPE _displayItemType;

        /// <summary>
        /// The window passes the type it worked out from the item's control type and device model;
        /// when no type is given, DEFAULT is used.
        /// </summary>
        public LabelControl(DISPLAY_ITEM_TYPE displayItemType = DISPLAY_ITEM_TYPE.DEFAULT)
        {
            InitializeComponent();

            _displayItemType = displayItemType;
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            NameControl.DisplayItemType = _displayItemType;
        }
    }
}
