using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
    /// <summary>
    /// This VM is used to track the ability to size either the left, right, top, or bottom edge of a webpage item.
    /// </summary>
    public class WebPageItemEdge_VM : ViewModelBase
    {
        public WebPageItemEdge_VM(WEB_ELEMENT_EDGE edge, WebPageItem_VM webPageItemVM)
        {
            Edge = edge;
            ParentItem = webPageItemVM;
        }

        public WEB_ELEMENT_EDGE Edge { get; private set; }
        public WebPageItem_VM ParentItem { get; private set; }

        private bool _isEnabled = false;
        /// <summary>
        /// True if this edge has a possibility to be resized.
        /// Item has min width/height requirements that will lock down the ability to resize an ege if it is at the minimum for that dimension.
        /// </summary>
        public bool IsSizingEnabled {
            // An edge counts as sizable only if it is enabled and can grow or shrink. When its
            // item is selected, the other selected items must also allow the same move, because a
            // resize applies to all of them.
            get {
                bool canSizeUp = this.CanSizeUp();
                bool canSizeDown = this.CanSizeDown();
                bool result = IsEnabled && (canSizeUp || canSizeDown);
                if (result && this.ParentItem.IsSelected) {
                    result = false;
                    if(canSizeUp) {
                        result = ParentItem.WebPageVM.CanOtherSelectedItemsSizeUp(this.Edge, this.ParentItem);
                    }
                    // Shrinking is tried only when growing is ruled out, either for this item or
                    // for the other selected items.
                    if(!result) {
                        if(canSizeDown) {
                            result = ParentItem.WebPageVM.CanOtherSelectedItemsSizeDown(this.Edge, this.ParentItem);
                        }
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// IsSizingEnabled is computed and has no setter, so bindings refresh only when this is
        /// called after a size, selection or enabled change.
        /// </summary>
        public void UpdateSizingAvailablity() {
            this.RaisePropertyChanged("IsSizingEnabled");
        }

        /// <summary>
        /// Item can always grow as opposed to how it can shink.  This method helps us abstract away the concept
        /// </summary>
        public bool CanSizeUp()
        {
            bool result = this.IsEnabled;
            return result;
        }

        /// <summary>
        /// Determines if this item can do a Left/Up SizeDelta based on its current size, as well as available grid units to size with.
        /// </summary>
        /// <returns></returns>
        public bool CanSizeDown()
        {
            bool result = this.IsEnabled;
            //First determine Horizontal resizing's min size
            if (result)
            {
                if (this.Edge == WEB_ELEMENT_EDGE.LEFT || this.Edge == WEB_ELEMENT_EDGE.RIGHT)
                {
                    // An item at two grid units or less across cannot shrink further. For example,
                    // with GridUnits_Horz of 10, a width of 20 blocks LEFT and RIGHT shrinking.
                    if (ParentItem.Width <= WebControlsUtil.GridUnits_Horz*2)
                    {
                        result = false;
                    }
                }
                if (this.Edge == WEB_ELEMENT_EDGE.TOP || this.Edge == WEB_ELEMENT_EDGE.BOTTOM)
                {
                    // The same two-grid-unit minimum applies to the height for TOP and BOTTOM
                    // shrinking.
                    if (ParentItem.Height <= WebControlsUtil.GridUnits_Vert*2)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                RaisePropertyChanged("IsEnabled");
            }
        }
    }
}
