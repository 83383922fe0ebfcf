using Elsalix.ElsalixFrame.MVVM;

using MsgDevice = Elsalix.common.messages.model.Device;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// One choice of a selector control. Each selection adds itself to its control's
    /// ControlSelections.
    /// </summary>
    public class ControlSelection : ObservableObject
    {
        #region Fields
        private ConfigManager _configMgr;
        private Control _parentControl;
        private MsgDevice.Control.ControlSelection _message;
        #endregion

        #region Constructors
        /// <summary>
        /// A selection of a template control: named, not stored.
        /// </summary>
        internal ControlSelection(ConfigManager configMgr, Control parentControl, string name)
            : this(configMgr, parentControl, new MsgDevice.Control.ControlSelection())
        {
            _message.name = name;
            _message.sequence = (uint)(parentControl.ControlSelections.Count - 1);
        }

        /// <summary>
        /// A stored selection, from its message.
        /// </summary>
        internal ControlSelection(ConfigManager configMgr, Control parentControl, MsgDevice.Control.ControlSelection message)
            : base(true)
        {
            _configMgr = configMgr;
            _parentControl = parentControl;
            _message = message;
            parentControl.ControlSelections.Add(this);
        }
        #endregion

        #region Properties
        public uint ControlSelectionID
        {
            get { return _message.controlSelectionId; }
        }

        public string Name
        {
            get { return _message.name; }
        }

        public Control ParentControl
        {
            get { return _parentControl; }
        }

        internal ConfigManager ConfigMgr
        {
            get { return _configMgr; }
        }

        internal MsgDevice.Control.ControlSelection Message
        {
            get { return _message; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Stores a new selection of the control, after its last one.
        /// </summary>
        internal static ControlSelection CreateControlSelection(ConfigManager configMgr, Control control, string name)
        {
            MsgDevice.Control.ControlSelection message = new MsgDevice.Control.ControlSelection();
            message.name = name;
            message.sequence = (uint)control.ControlSelections.Count;
            message.controlSelectionId = configMgr.dbManager.CreateControlSelection(control.ControlID, name, message.sequence);
            control.ControlMessage.controlSelections.Add(message);
            return new ControlSelection(configMgr, control, message);
        }

        /// <summary>
        /// Removes the selection from its control and the database.
        /// </summary>
        internal void Delete()
        {
            _configMgr.dbManager.DeleteControlSelection(ControlSelectionID);
            _parentControl.ControlMessage.controlSelections.Remove(_message);
            _parentControl.ControlSelections.Remove(this);
        }
        #endregion
    }
}
