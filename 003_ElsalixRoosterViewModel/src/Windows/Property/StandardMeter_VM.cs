/*
 * Shows a meter's name and value in a window. A PropertyObserver passes on the meter's Value
 * changes only while IsVisible is true. Showing it again raises Value, so the view catches up on
 * changes it skipped while hidden.
 */
using GalaSoft.MvvmLight;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    /// <summary>
    /// A block's meter as a window shows it, while it is visible.
    /// </summary>
    public class StandardMeter_VM : ViewModelBase
    {
        private readonly Meter _meter;
        private readonly PropertyObserver<Meter> _observer;
        private bool _isVisible = true;

        public StandardMeter_VM(Meter meter)
        {
            _meter = meter;
            // The handler registered here stays on the meter until Cleanup unregisters it.
            _observer = new PropertyObserver<Meter>(meter).RegisterHandler(n => n.Value, n =>
            {
                if (_isVisible)
                {
                    RaisePropertyChanged("Value");
                }
            });
        }

        public string Name
        {
            get { return _meter.Name; }
        }

        public double Value
        {
            get { return _meter.Value; }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                RaisePropertyChanged("IsVisible");
                // The view rereads the current level here, because changes were not raised while
                // the meter was hidden.
                RaisePropertyChanged("Value");
            }
        }

        public override void Cleanup()
        {
            _observer.UnregisterHandler(n => n.Value);
            base.Cleanup();
        }
    }
}
