using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A named set of control values. A control in several presets follows the one of the
    /// highest priority (the lowest Priority number).
    /// </summary>
    public partial class Preset : ObservableRenamable
    {
        #region Fields
        private uint _presetID;
        private int _priority;
        private ElsalixObservableCollection<Control> _controls = new ElsalixObservableCollection<Control>();
        #endregion

        #region Constructors
        internal Preset(uint presetID, int priority) : base(true)
        {
            _presetID = presetID;
            _priority = priority;
        }
        #endregion

        #region Properties
        public uint PresetID
        {
            get { return _presetID; }
        }

        public int Priority
        {
            get { return _priority; }
        }

        public ElsalixObservableCollection<Control> Controls
        {
            get { return _controls; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// A control can join a preset once, and only while its value can be written.
        /// </summary>
        internal bool CanAddControl(Control control)
        {
            return !_controls.Contains(control) && !control.ReadOnly && control.Value != null;
        }

        internal void addControl(Control control, bool addToUndo)
        {
            if (!_controls.Contains(control))
            {
                _controls.Add(control);
                control.addPreset(this);
            }
        }

        internal void removeControl(Control control, bool addToUndo)
        {
            if (_controls.Remove(control))
            {
                control.removePreset(this);
            }
        }
        #endregion
    }
}
