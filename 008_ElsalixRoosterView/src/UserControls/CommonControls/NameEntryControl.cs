using System.Windows;
using System.Windows.Data;

using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.UserControls.CommonControls
{
    /// <summary>
    /// A name control for a display item: the display item type it is given goes to the item's
    /// name (NameVM.DisplayItemType), which then checks the name against the display's limits.
    /// </summary>
    public class NameEntryControl : NameControl
    {
        #region Dependency Properties

        public static readonly DependencyProperty DisplayItemTypeProperty = DependencyProperty.Register("DisplayItemType",
            typeof(DISPLAY_ITEM_TYPE), typeof(NameEntryControl), new FrameworkPropertyMetadata(DISPLAY_ITEM_TYPE.DEFAULT));

        public DISPLAY_ITEM_TYPE DisplayItemType
        {
            get { return (DISPLAY_ITEM_TYPE)GetValue(DisplayItemTypeProperty); }
            set { SetValue(DisplayItemTypeProperty, value); }
        }

        #endregion Dependency Properties

        #region Constructor

        public NameEntryControl()
        {
            // Pushed to each new DataContext's name as well as on every change.
            SetBinding(DisplayItemTypeProperty, new Binding("NameVM.DisplayItemType") { Mode = BindingMode.OneWayToSource });
        }

        #endregion Constructor
    }
}
