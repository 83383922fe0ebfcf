/*
 * Wraps a level ControlParameter. It reads and writes the parameter's Value as a rounded double
 * and raises Value and Text whenever the parameter changes. Text formats the level with the fixed
 * number of decimals and a dB or % suffix.
 */
using System;
using System.Globalization;
using GalaSoft.MvvmLight;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    /// <summary>
    /// A level on a level parameter, kept in step with it both ways, and its text in its units
    /// with the given decimals.
    /// </summary>
    public class SystemLevel_VM : ViewModelBase
    {
        private readonly ControlParameter _parameter;
        private readonly PropertyObserver<ControlParameter> _observer;

        public SystemLevel_VM(ControlParameter parameter, SYSTEMLEVEL_UNITS units, int decimals)
        {
            _parameter = parameter;
            Units = units;
            Decimals = decimals;
            _observer = new PropertyObserver<ControlParameter>(parameter)
                .RegisterHandler(n => n.Value, n =>
                {
                    RaisePropertyChanged("Value");
                    RaisePropertyChanged("Text");
                });
        }

        public SYSTEMLEVEL_UNITS Units { get; private set; }

        public int Decimals { get; private set; }

        /// <summary>
        /// The level; 0 while the parameter holds none.
        /// </summary>
        public double Value
        {
            // A value that is not a boxed float, such as null, reads as 0.
            get { return _parameter.Value is float ? (float)_parameter.Value : 0; }
            set
            {
                // With Decimals 1, a value of -6.04 becomes -6.0. The parameter is written only if
                // that differs from the current level.
                double rounded = Math.Round(value, Decimals);
                if (rounded != Value)
                {
                    _parameter.Value = (float)rounded;
                }
            }
        }

        public string Text
        {
            get
            {
                // With Decimals 2, a Value of -3.5 and DB units, this gives "-3.50 dB" in the
                // current culture. Any other unit gives " %".
                return Value.ToString("F" + Decimals, CultureInfo.CurrentCulture) + (Units == SYSTEMLEVEL_UNITS.DB ? " dB" : " %");
            }
        }

        public override void Cleanup()
        {
            _observer.UnregisterHandler(n => n.Value);
            base.Cleanup();
        }
    }
}
