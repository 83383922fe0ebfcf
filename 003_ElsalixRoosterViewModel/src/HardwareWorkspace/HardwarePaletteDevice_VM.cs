using GalaSoft.MvvmLight;
using Elsalix.BridaNix.DnD;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// A device model on the hardware palette; a double click puts one on the HAL's first free
    /// port of its family, a drag on the free port it is dropped on (Port_VM).
    /// </summary>
    public class HardwarePaletteDevice_VM : ViewModelBase, IDragSource
    {
        public HardwarePaletteDevice_VM(FAMILY_TYPE family, DEVICE_MODEL model)
        {
            Family = family;
            Model = model;
        }

        public FAMILY_TYPE Family { get; private set; }

        public DEVICE_MODEL Model { get; private set; }

        public string Name
        {
            get { return Model.ToString(); }
        }

        #region IDragSource Members
        /// <summary>
        /// The ports know the palette's drags by the name "HardwarePalette"
        /// (Device_VM.HighlightAsDropTarget); the property windows hide while it lasts.
        /// </summary>
        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            dragSourceInfo.Operation = DragDropOp.Copy;
            dragSourceInfo.Name = "HardwarePalette";
            dragSourceInfo.Data = this;
            VMLocator.MainStatic.IsDragInProgress = true;

            MessagingPayload messagingDesignWindowPayload = null;
            VMLocator.MainStatic.PropertyWinMessenger.Send(messagingDesignWindowPayload, "Hide All Properties during drag");
        }

        public void EndDrag(DragSourceInfo dragSourceInfo)
        {
            VMLocator.MainStatic.IsDragInProgress = false;

            MessagingPayload messagingDesignWindowPayload = null;
            VMLocator.MainStatic.PropertyWinMessenger.Send(messagingDesignWindowPayload, "Show All Properties after drag");
        }
        #endregion
    }
}
