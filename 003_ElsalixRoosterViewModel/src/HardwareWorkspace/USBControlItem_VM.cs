/*
 * Adds a control item for a device's USB control that opens processing-block properties when asked
 * to. It listens on the UI messenger for "Show ControlItem Properties" and reacts only when the
 * payload names its own control. It then looks through the device's audio ports for one linked to
 * a block whose view model already has a property view, and opens that directly. Failing that, it
 * sends "Show Block Properties" with a block so that another listener can open it.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Messaging;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{

    public class USBControlItem_VM : ControlItem_VM
    {

        /// <summary>
        /// The messenger registration is made once per instance in the constructor.
        /// </summary>
        public USBControlItem_VM(Model.Control control, Device_VM deviceVM)
            : base(control, deviceVM, false)
        {
            VMLocator.MainStatic.UIMessenger.Register<MessagingPayload>(this, "Show ControlItem Properties", handleShowControlItemProperty);


        }
        public override void Cleanup()
        {

            base.Cleanup();
        }

        private void handleShowControlItemProperty(MessagingPayload payload)
        {
            if(payload.Parameter as Model.Control == this.Control )
            {
                // Opens the properties of the block linked to this device's audio ports
                Block block = null;

                Rooster.ViewModel.ProcessingWorkspace.Block_VM bvm = null;
                var ps = VMLocator.ConfigurationStatic.ProcessingWorkspaceVM;
                // If no processing workspace exists, the handler does nothing.
                bool directOpen = false;
                if (ps != null)
                {
                    foreach(AudioPort port in DeviceVM.Device.AudioPorts)
                    {
                        if(port.LinkedNode != null)
                        {
                            // The block is updated for every linked port checked. If no direct
                            // open happens, it holds the block of the last linked port, or null
                            // when no port is linked.
                            block = port.LinkedNode.ParentBlock;
                            bvm = ps.FindBlockVM(block);
                            if (bvm != null && bvm.PropertyVMExists)
                            {
                                ps.ShowBlockProperties.Execute(bvm.PropertyVM);
                                directOpen = true;
                                break;
                            }

                        }
                    }

                    if(!directOpen)
                    {
                        // A fresh payload is sent, so the received one is left unchanged.
                        payload = new MessagingPayload();
                        payload.Parameter = block;
                        VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(payload, "Show Block Properties");
                    }


                }

            }
        }

    }
}
