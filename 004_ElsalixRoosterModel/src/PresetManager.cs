namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The configuration's presets. New controls join the baseline preset when there is one.
    /// </summary>
    public class PresetManager
    {
        private Preset _baselinePreset;

        public Preset BaselinePreset
        {
            get { return _baselinePreset; }
            internal set { _baselinePreset = value; }
        }
    }
}
