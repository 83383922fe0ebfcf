using System.Collections.Generic;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A stored preset: its name, and the value it recalls for each of its controls.
    /// </summary>
    public partial class Preset
    {
        private ConfigManager _configMgr;
        private string _name = string.Empty;
        private Dictionary<Control, string> _values = new Dictionary<Control, string>();

        internal Preset(ConfigManager configMgr, uint presetID, string name, int priority)
            : this(presetID, priority)
        {
            _configMgr = configMgr;
            _name = name;
        }

        public override string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                if (_configMgr != null)
                {
                    _configMgr.dbManager.UpdatePreset(_presetID, _name, _priority);
                }
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// The value the preset recalls for its control; null for none.
        /// </summary>
        public string GetValue(Control control)
        {
            string value;
            return _values.TryGetValue(control, out value) ? value : null;
        }

        internal void setValue(Control control, string value)
        {
            _values[control] = value;
        }

        internal void forget(Control control)
        {
            _values.Remove(control);
        }
    }
}
