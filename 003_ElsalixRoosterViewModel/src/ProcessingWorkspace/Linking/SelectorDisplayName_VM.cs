/*
 * Wraps a renamable selector item for display, pairing a Name_VM for its name with an optional
 * link name, an active-link flag and a selection flag. Assigning SelectorControlPageItemVM fires
 * OnPageItemChanged before the property notification. SetAsCurrentItem walks from that page item
 * to the dynamic selector's name list and marks this wrapper as the current item. IsMatch compares
 * the wrapped renamable by reference, and Cleanup releases both Name_VMs.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;

using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;

using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.ControlPages;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking
{
    /// <summary>
    /// Used by the SelectorProperties_ItemExt to replace the Name_VM property, allows display of a checkbox
    /// </summary>
    public class SelectorDisplayName_VM : ViewModelBase, IMatchable
    {
        protected ObservableRenamable _renamable;

        public delegate void PageItemChangedHandler();
        public event PageItemChangedHandler OnPageItemChanged;

        /// <summary>
        /// The optional Device_VM is kept and passed to the Name_VM built here; LinkNameVM stays
        /// null until a caller assigns it.
        /// </summary>
        public SelectorDisplayName_VM(ObservableRenamable renamable, Device_VM deviceVM = null)
        {
            _renamable = renamable;
            _deviceVM = deviceVM;
            this.NameVM = new Name_VM(renamable, _deviceVM);
        }

        /// <summary>
        /// Name of the selector or selection state
        /// </summary>
        public Name_VM NameVM { get; set; }

        /// <summary>
        /// Renamable object for the selection (will cast to SelectorItem)
        /// </summary>
        public SelectorItem SelectorItem
        {
            // Returns null when the wrapped renamable is not a SelectorItem.
            get { return _renamable as SelectorItem; }
        }

        private Device_VM _deviceVM;

        private Name_VM _linkNameVM;
        public Name_VM LinkNameVM
        {
            get
            {
                return _linkNameVM;
            }
            set
            {
                _linkNameVM = value;
                RaisePropertyChanged("LinkNameVM");
            }
        }       

        private bool _hasActiveLink = false;
        public bool HasActiveLink
        {
            get { return _hasActiveLink; }
            set
            {
                _hasActiveLink = value;
                RaisePropertyChanged("HasActiveLink");
            }
        }

        private SelectorControlPageItem_VM _selectorControlPageItemVM = null;
        /// <summary>
        /// The Control page item tied to this SelectorDisplayName_VM
        /// </summary>
        public SelectorControlPageItem_VM SelectorControlPageItemVM
        {
            get { return _selectorControlPageItemVM; }
            // Like the other setters in this class, this one has no equality check, so assigning
            // the same page item again still fires OnPageItemChanged and the notification.
            set
            {
                _selectorControlPageItemVM = value;

                if (OnPageItemChanged != null)
                    OnPageItemChanged();

                RaisePropertyChanged("SelectorControlPageItemVM");
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Cleans up and clears each Name_VM that is set, so a second call finds both null and does
        /// nothing.
        /// </summary>
        public override void Cleanup()
        {
            if (NameVM != null)
            {
                this.NameVM.Cleanup();
                this.NameVM = null;
            }

            if (LinkNameVM != null)
            {
                this.LinkNameVM.Cleanup();
                this.LinkNameVM = null;
            }
        }

        #region Processing properties methods

        /// <summary>
        /// If the page item or any object along the chain is null, the resulting exception is
        /// swallowed and nothing changes.
        /// </summary>
        public void SetAsCurrentItem()
        {
            try
            {
                this.SelectorControlPageItemVM.ControlItemVM.DynamicSelectorVM.SelectionNameVMs.CurrentItemVM = this;
            }
            catch
            { }
        }
        #endregion

        #region IMatchable Members
        /// <summary>
        /// A match needs the same renamable instance, not just an equal name.
        /// </summary>
        public bool IsMatch(object compareTo)
        {
            // Compare to the renamable, for quick ID checks
            if (_renamable != compareTo)
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
