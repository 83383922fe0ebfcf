using System.Collections.ObjectModel;
using System.Collections.Specialized;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// One group of a remote's or RAD's pin controls (logic in, logic out, analog in, IR, display):
    /// the control list of one device control, each control as a PinControlItem_VM kept in step
    /// with the list.
    /// </summary>
    public class DRControlGroup_VM : ViewModelBase
    {
        private readonly Device_VM _deviceVM;

        public DRControlGroup_VM(DEVICE_CONTROL_GROUP group, Device_VM deviceVM, DeviceControl deviceControl)
        {
            Group = group;
            _deviceVM = deviceVM;
            DeviceControl = deviceControl;
            ControlItemList = new ObservableCollection<ControlItem_VM>();
            ControlList controlList;
            if (deviceControl.Controls.TryGetValue(0, out controlList))
            {
                ControlList = controlList;
                foreach (Control control in controlList)
                {
                    ControlItemList.Add(createItem(control));
                }
                controlList.CollectionChanged += onControlListChanged;
            }
        }

        public DEVICE_CONTROL_GROUP Group { get; private set; }

        public DeviceControl DeviceControl { get; private set; }

        /// <summary>
        /// The group's controls in the Model; null for a device control without controls.
        /// </summary>
        public ControlList ControlList { get; private set; }

        public ObservableCollection<ControlItem_VM> ControlItemList { get; private set; }

        public override void Cleanup()
        {
            if (ControlList != null)
            {
                ControlList.CollectionChanged -= onControlListChanged;
            }
            base.Cleanup();
        }

        /// <summary>
        /// A control of a RAD26's display is a display item; the others are pins.
        /// </summary>
        private ControlItem_VM createItem(Control control)
        {
            if (Group == DEVICE_CONTROL_GROUP.LCD_CONTROLS)
            {
                return new Windows.Property.Processing.HardwareControl.RAD26DisplayControlItem_VM(control, _deviceVM, true);
            }
            return new PinControlItem_VM(control, _deviceVM, true);
        }

        private void onControlListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Elsalix.ElsalixFrame.Utilities.WPFThreadingHelper.InvokeIfRequired(() =>
            {
                foreach (ControlItem_VM item in ControlItemList)
                {
                    item.Cleanup();
                }
                ControlItemList.Clear();
                foreach (Control control in ControlList)
                {
                    ControlItemList.Add(createItem(control));
                }
            });
        }
    }
}
