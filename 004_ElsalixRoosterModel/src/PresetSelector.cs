using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A selector whose selections recall presets: a link participant named as the user names
    /// it, standing for its presets.
    /// </summary>
    public class PresetSelector : ObservableRenamable
    {
        private string _name;

        public PresetSelector(string name) : base(true)
        {
            _name = name;
            Presets = new PresetList();
        }

        public override string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// The presets it selects among, in selection order.
        /// </summary>
        public PresetList Presets { get; private set; }
    }
}
