using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// An audio channel of a device's connectors, named by the user.
    /// </summary>
    public class Channel : ObservableRenamable
    {
        private string _name;

        public Channel(uint sequence, string name) : base(true)
        {
            Sequence = sequence;
            _name = name;
        }

        public uint Sequence { get; private set; }

        public override string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }
    }
}
