using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A meter of a block: the level the HAL reports, in dB.
    /// </summary>
    public class Meter : ObservableObject
    {
        private double _value;

        internal Meter(string name) : base(true)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public double Value
        {
            get { return _value; }
            internal set
            {
                _value = value;
                RaisePropertyChanged("Value");
            }
        }
    }

    /// <summary>
    /// The meters of a block, in the block's order.
    /// </summary>
    public class MeterGroup : ElsalixObservableCollection<Meter>
    {
    }
}
