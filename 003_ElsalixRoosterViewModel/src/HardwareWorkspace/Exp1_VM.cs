using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// An expansion unit on a FireWire bus. It has RAD ports and a further expansion port, and
    /// searches go down the chain until they reach an EXP0.
    /// </summary>
    public class Exp1_VM : ExpansionBase_VM
    {
        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the Exp1_VM class.
        /// </summary>
        public Exp1_VM(DEVICE_MODEL model, Port_VM port, Elsalix.Rooster.Model.Device device)
            : base(model, port, device)
        {
            BusType = EXP_BUS_TYPE.FIREWIRE;

            setupPalettePortGroups();
        }
        #endregion

        #region Public Methods

        public override void Cleanup()
        {
            // The RAD port view models are cleaned up here because this class owns them.
            foreach (Port_VM port in Rads)
            {
                port.Cleanup();
            }

            base.Cleanup();
        }

        public override void HighlightDropTargets(string dragType, FAMILY_TYPE dragSourceFamily, Port_VM dragSourcePortVM, bool isRADPortDrag)
        {
            // Need to call the base in case the profile device is bring dragged back to the profile - it is really the drop target
            HighlightAsDropTarget(dragType, dragSourceFamily, dragSourcePortVM, isRADPortDrag);

            // Each RAD port is expected to always hold a device view model, even when it is empty
            // (model NONE); otherwise the cast would yield null and the call would throw.
            foreach (Port_VM port in Rads)
            {
                ((port.ConfiguredDeviceVM as Device_VM)).HighlightAsDropTarget(dragType, dragSourceFamily, dragSourcePortVM, isRADPortDrag);
            }

            // Passes the drag on to the next expansion in the chain.
            if (ExpansionPortVM.ConfiguredDeviceVM != null)
            {
                ((ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM)).HighlightDropTargets(dragType, dragSourceFamily, dragSourcePortVM, isRADPortDrag);
            }
        }

        public override void UnhighlightDropTargets()
        {
            UnhighlightAsDropTarget();

            foreach (Port_VM port in Rads)
            {
                (port.ConfiguredDeviceVM as Device_VM).UnhighlightAsDropTarget();
            }

            if (ExpansionPortVM.ConfiguredDeviceVM != null)
            {
                (ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).UnhighlightDropTargets();
            }
        }

        /// <summary>
        /// Returns null when the family is neither RAD, DR nor EXP, or when nothing is free
        /// anywhere down the chain.
        /// </summary>
        public override Port_VM GetFirstAvailblePortByFamily(FAMILY_TYPE family)
        {
            Port_VM port = null;

            if (family == FAMILY_TYPE.RAD || family == FAMILY_TYPE.DR)
            {
                // find the first RAD with no device
                foreach (Port_VM item in Rads)
                {
                    // An empty slot is a device view model whose model is NONE, not a null device.
                    if ((item.ConfiguredDeviceVM as Device_VM).Model == DEVICE_MODEL.DEFAULT)
                    {
                        port = item;
                        break;
                    }
                }
                // if no rads available, look deeper
                if (port == null)
                {
                    // For RAD and DR, an EXP0 at the end of the chain is asked as well, so it is
                    // expected to handle the search itself.
                    port = (ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).GetFirstAvailblePortByFamily(family);
                }
            }
            else if (family == FAMILY_TYPE.EXP)
            {
                // if the added device is an expansion, then we return the port if its an empty expansion
                // if our port is empty, or not an empty expansion look deeper
                if ((ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).Model == DEVICE_MODEL.EXP0)
                {
                    port = ExpansionPortVM;
                }
                else
                {
                    port = (ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).GetFirstAvailblePortByFamily(FAMILY_TYPE.EXP);
                }
            }

            return port;
        }

        /// <summary>
        /// Checks this unit's RAD devices first, then this unit itself, and only then the next
        /// expansion, so the nearest match wins.
        /// </summary>
        public override Device_VM GetFirstMatchingDeviceVM(Device device)
        {
            Device_VM device_VM = null;

            // is the provided device one of our Rad child devices?
            foreach (Port_VM port in Rads)
            {
                if ((port.ConfiguredDeviceVM as Device_VM).IsMatch(device))
                {
                    device_VM = port.ConfiguredDeviceVM as Device_VM;
                    break;
                }
            }
            if (device_VM != null)
            {
                return device_VM;
            }

            // are we a match?
            if (IsMatch(device))
            {
                device_VM = this;
            }
            if (device_VM != null)
            {
                return device_VM;
            }

            // no match - look deeper. there is no next expansion for EXP0
            if ((ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).Model != DEVICE_MODEL.EXP0)
            {
                device_VM = (ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).GetFirstMatchingDeviceVM(device);
            }
            return device_VM;
        }

        public override AudioPort_VM GetFirstMatchingAudioPortVM(AudioPort audioPort)
        {
            AudioPort_VM audioPortVM = null;

            // search the RAD ports
            foreach (PortGroup_VM portGroup in PortGroups)
            {
                // The break only leaves the inner loop. The outer loop stops in effect because a
                // later group could overwrite the result, and here there is only one group.
                foreach (Port_VM port in portGroup.Ports)
                {
                    if (port.ConfiguredDeviceVM is Rad_VM)
                    {
                        audioPortVM = (port.ConfiguredDeviceVM as Rad_VM).GetFirstMatchingAudioPortVM(audioPort);
                        if (audioPortVM != null)
                            break;
                    }
                }
            }
            if (audioPortVM != null)
            {
                return audioPortVM;
            }


            // no match - look deeper. there is no next expansion for EXP0
            if ((ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).Model != DEVICE_MODEL.EXP0)
            {
                audioPortVM = (ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).GetFirstMatchingAudioPortVM(audioPort);
            }
            return audioPortVM;
        }
        #endregion
        
        #region Other Methods

        private void setupPalettePortGroups()
        {
            PortGroups = new System.Collections.ObjectModel.ObservableCollection<PortGroup_VM>();
            // A single palette group that wraps the RAD ports.
            PortGroups.Add(new PortGroup_VM(FAMILY_TYPE.RAD, Rads, null));
        }
        #endregion
    }
}
