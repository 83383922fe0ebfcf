

/*
 * Property panel model for a hardware device that is a LogicRelayIO_VM: it keeps the device under
 * that type and exposes the name of its first control item for editing.
 */
namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    public class IRProperty_VM : BaseHardwareProperty_VM
    {

        #region Constructor

        public IRProperty_VM(Rooster.ViewModel.HardwareWorkspace.Device_VM deviceVM)
            : base(deviceVM)
        {
            // The cast yields null for any other device type, and NameVM then returns null.
            LogicRelayIOVM = deviceVM as Rooster.ViewModel.HardwareWorkspace.LogicRelayIO_VM;

            HelpTopicID = 1670;
        }

        #endregion

        #region Properties

        public Rooster.ViewModel.HardwareWorkspace.LogicRelayIO_VM LogicRelayIOVM { get; private set; }

        /// <summary>
        /// The name of the IR input's control, that the panel edits; null without one.
        /// </summary>
        public Common.Name_VM NameVM
        {
            get { return LogicRelayIOVM != null && LogicRelayIOVM.ControlItemList.Count > 0 ? LogicRelayIOVM.ControlItemList[0].NameVM : null; }
        }


        #endregion


    }
}
