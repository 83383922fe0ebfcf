/*
 * Binds a bool property to a ControlParameter's Value both ways: the setter writes the parameter,
 * a PropertyObserver feeds the parameter's changes back, and setValue alone stores, notifies and
 * raises OnValueChanged.
 */
using GalaSoft.MvvmLight;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    /// <summary>
    /// A check box on a boolean control parameter, kept in step with it both ways.
    /// </summary>
    public class Bool_VM : ViewModelBase
    {
        public delegate void ValueChangedHandler(bool value);

        /// <summary>
        /// Raised after Value changed, from either side.
        /// </summary>
        public event ValueChangedHandler OnValueChanged;

        private readonly ControlParameter _parameter;
        private readonly PropertyObserver<ControlParameter> _observer;
        private bool _value;

        public Bool_VM(ControlParameter parameter)
        {
            _parameter = parameter;
            // Seeds the value before the observer exists; toBool reads anything that isn't a true
            // bool, null included, as false.
            _value = toBool(parameter.Value);
            _observer = new PropertyObserver<ControlParameter>(parameter)
                .RegisterHandler(n => n.Value, n => setValue(toBool(n.Value)));
        }

        public ControlParameter Parameter
        {
            get { return _parameter; }
        }

        public bool Value
        {
            get { return _value; }
            set
            {
                // Writes the parameter only when its bool reading differs, so setting the value it
                // already holds sends nothing to the Model.
                if (value != toBool(_parameter.Value))
                {
                    _parameter.Value = value;
                }
                setValue(value);
            }
        }

        public override void Cleanup()
        {
            // Drops the observer's handler so later parameter changes stop reaching this object.
            _observer.UnregisterHandler(n => n.Value);
            base.Cleanup();
        }

        private void setValue(bool value)
        {
            // Compares with the stored value, so a change the setter already stored is not raised
            // again when the observer reports it.
            if (value != _value)
            {
                _value = value;
                RaisePropertyChanged("Value");
                if (OnValueChanged != null)
                {
                    OnValueChanged(value);
                }
            }
        }

        private static bool toBool(object value)
        {
            return value is bool && (bool)value;
        }
    }
}
