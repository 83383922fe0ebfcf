namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The configuration's presets. New controls join the baseline preset when there is one.
    /// </summary>
    public partial class PresetManager
    {
        private Preset _baselinePreset;

        public Preset BaselinePreset
        {
            get { return _baselinePreset; }
            internal set { _baselinePreset = value; }
        }

        /// <summary>
        /// Puts the control in the baseline preset, where there is one that takes it.
        /// </summary>
        public void UpdateControlInBaseline(Control control)
        {
            if (_baselinePreset != null && !_baselinePreset.Controls.Contains(control) && _baselinePreset.CanAddControl(control))
            {
                _baselinePreset.addControl(control, true);
            }
        }
    }
}
