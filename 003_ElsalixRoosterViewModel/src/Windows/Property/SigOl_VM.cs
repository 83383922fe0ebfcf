/*
 * Exposes a device-link block's Signal and Overload flags as bindable properties. The constructor
 * copies the current values, then a property observer updates each property whenever the model
 * raises a change for that flag. A null block is accepted: both flags then stay false and no
 * observer is created.
 */
namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    using GalaSoft.MvvmLight;
    using Model;

    /// <summary>
    /// outout card block signal and overload indicators for a specific block/channel
    /// </summary>
    public class SigOl_VM : ViewModelBase
    {
        private BlockSimpleDeviceLink _block; // currently can only get hal_out_cards
        private ElsalixFrame.MVVM.PropertyObserver<BlockSimpleDeviceLink> _observer;

        private bool _signal;
        private bool _overload;

        public SigOl_VM(BlockSimpleDeviceLink block)
        {
            _block = block;

            // With a null block, nothing is observed and both indicators stay off.
            if (_block != null)
            {
                Signal = _block.Signal;
                Overload = _block.Overload;

                // Kept in a field so the observer stays referenced as long as this view model.
                _observer = new ElsalixFrame.MVVM.PropertyObserver<BlockSimpleDeviceLink>(_block)
                    .RegisterHandler(n => n.Signal, n =>
                    {
                        Signal = n.Signal;
                    })
                    .RegisterHandler(n => n.Overload, n =>
                    {
                        Overload = n.Overload;
                    });
            }
        }

        /// <summary>
        /// Raises PropertyChanged only on an actual change, so repeated equal updates from the
        /// model do not notify the view.
        /// </summary>
        public bool Signal
        {
            get { return _signal; }
            set
            {
                if (value != _signal)
                {
                    _signal = value;
                    RaisePropertyChanged("Signal");
                }
            }
        }

        public bool Overload
        {
            get { return _overload; }
            set
            {
                if (value != _overload)
                {
                    _overload = value;
                    RaisePropertyChanged("Overload");
                }
            }
        }
    }
}
