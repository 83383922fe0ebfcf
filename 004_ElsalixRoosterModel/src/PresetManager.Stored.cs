using System.Globalization;
using System.Linq;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The configuration's stored presets: made, named, given controls, updated with the
    /// controls' values and recalled, and loaded with the configuration.
    /// </summary>
    public partial class PresetManager
    {
        private ConfigManager _configMgr;
        private PresetList _presets = new PresetList();

        /// <summary>
        /// The presets, highest priority (lowest number) first.
        /// </summary>
        public PresetList Presets
        {
            get { return _presets; }
        }

        /// <summary>
        /// A new preset, of the lowest priority.
        /// </summary>
        public Preset CreatePreset(string name)
        {
            int priority = _presets.Count == 0 ? 1 : _presets.Max(p => p.Priority) + 1;
            Preset preset = new Preset(_configMgr, _configMgr.dbManager.CreatePreset(name, priority), name, priority);
            _presets.Add(preset);
            return preset;
        }

        public void DeletePreset(Preset preset)
        {
            foreach (Control control in preset.Controls.ToList())
            {
                preset.removeControl(control, true);
            }
            _configMgr.dbManager.DeletePreset(preset.PresetID);
            _presets.Remove(preset);
        }

        /// <summary>
        /// Puts the control in the preset, recalling its present value; false when the preset
        /// can't take it (it is there, read only or has no value).
        /// </summary>
        public bool AddControl(Preset preset, Control control)
        {
            if (!preset.CanAddControl(control))
            {
                return false;
            }
            preset.addControl(control, true);
            storeValue(preset, control);
            return true;
        }

        public void RemoveControl(Preset preset, Control control)
        {
            preset.removeControl(control, true);
            preset.forget(control);
            _configMgr.dbManager.DeletePresetMember(preset.PresetID, control.ControlID);
        }

        /// <summary>
        /// Takes the controls' present values as the preset's.
        /// </summary>
        public void UpdatePreset(Preset preset)
        {
            foreach (Control control in preset.Controls)
            {
                storeValue(preset, control);
            }
        }

        /// <summary>
        /// Gives the preset's controls the values it holds.
        /// </summary>
        public void RecallPreset(Preset preset)
        {
            foreach (Control control in preset.Controls)
            {
                string value = preset.GetValue(control);
                if (value != null)
                {
                    control.Value.setValue(value);
                }
            }
        }

        /// <summary>
        /// Takes the configuration's stored presets, with their controls.
        /// </summary>
        internal void load(ConfigManager configMgr)
        {
            _configMgr = configMgr;
            foreach (DatabaseManager.PresetRow row in configMgr.dbManager.ReadPresets())
            {
                Preset preset = new Preset(configMgr, row.PresetID, row.Name, row.Priority);
                foreach (var member in row.Members)
                {
                    Control control;
                    if (configMgr.Controls.TryGetValue(member.Key, out control))
                    {
                        preset.addControl(control, false);
                        preset.setValue(control, member.Value);
                    }
                }
                _presets.Add(preset);
            }
        }

        private void storeValue(Preset preset, Control control)
        {
            object value = control.Value.Value;
            string text = value == null ? null : System.Convert.ToString(value, CultureInfo.InvariantCulture);
            preset.setValue(control, text);
            _configMgr.dbManager.SetPresetMember(preset.PresetID, control.ControlID, text);
        }
    }
}
