/*
 * Connects a spin-style port-count selector to a model Control, keeping a float Value in step with
 * the control's PortCount between the control's PortCountMin and PortCountMax. Changes flow in
 * both directions. A PropertyObserver carries model changes into Value, MinValue and MaxValue. The
 * Value setter rounds, clamps and writes user changes back to the model. The Increment and
 * Decrement commands step Value by one and are enabled only while Value is inside the bounds.
 */
using Elsalix.ElsalixFrame.MVVM;
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows.Input;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{

    public class LogicSelectorPortCount_VM : ViewModelBase
    {

        private PropertyObserver<Model.Control> _observer;
        private Model.Control _control;

        /// <summary>
        /// These defaults apply until the constructor copies the model's bounds.
        /// </summary>
        private int _minValue = 1;
        private int _maxValue = 8;
        private float _value;

        private RelayCommand _incrementCommand;
        private RelayCommand _decrementCommand;


        public LogicSelectorPortCount_VM(Model.Control control)
        {
            _control = control;

            this.Value = _control.PortCount;
            this.MinValue = (int)_control.PortCountMin;
            this.MaxValue = (int)_control.PortCountMax;

            _observer = new PropertyObserver<Model.Control>(_control)
                .RegisterHandler(n => n.PortCount, n =>
                {
                    updateValueFromModel(n.PortCount);
                })
                .RegisterHandler(n => n.PortCountMin, n =>
                {
                    this.MinValue = (int)n.PortCountMin;
                })
                .RegisterHandler(n => n.PortCountMax, n =>
                {
                    this.MaxValue = (int)n.PortCountMax;
                });
           

        }


        /// <summary>
        /// The setter rounds with Convert.ToInt32, which rounds halves to even, then clamps to
        /// MinValue..MaxValue. With bounds 1..8, setting 10 stores 8 and setting 2.5 stores 2.
        /// </summary>
        public float Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Assigning the current value does nothing: there is no notification and no write
                // to the model.
                if (value != _value)
                {
                    int newValue = Convert.ToInt32(value);

                    newValue = newValue > this.MaxValue ? this.MaxValue : newValue;
                    newValue = newValue < this.MinValue ? this.MinValue : newValue;

                    _value = (float)newValue;

                    RaisePropertyChanged("Value");

                    // The model is written only when it differs. Its PortCount change then returns
                    // through updateValueFromModel, which does not call this setter, so the update
                    // does not loop.
                    if (_value != _control.PortCount)
                    {
                        _control.PortCount = (uint)newValue;
                    }
                }
            }
        }

        public int MinValue
        {
            get { return _minValue; }
            set
            {
                _minValue = value;
                RaisePropertyChanged("MinValue");
            }
        }

        public int MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                RaisePropertyChanged("MaxValue");
            }
        }

        public ICommand Increment
        {
            get
            {
                return _incrementCommand ?? (_incrementCommand = new RelayCommand(doIncrement, canIncrement));
            }
        }

        private void doIncrement()
        {
            this.Value++;

        }

        /// <summary>
        /// Enabled only below the maximum. For example, Value 8 with MaxValue 8 disables Increment.
        /// </summary>
        private Boolean canIncrement()
        {
            Boolean canExecute = false;

            if (this.Value < this.MaxValue)
                canExecute = true;

            return canExecute;

        }

        public ICommand Decrement
        {
            get
            {
                return _decrementCommand ?? (_decrementCommand = new RelayCommand(doDecrement, canDecrement));
            }
        }

        private void doDecrement()
        {
            this.Value--;

        }

        private Boolean canDecrement()
        {
            Boolean canExecute = false;

            if (this.Value > this.MinValue)
                canExecute = true;

            return canExecute;
        }

       
        
        

        /// <summary>
        /// Returns true only when control is the instance this view model was built with, as judged
        /// by the != operator.
        /// </summary>
        public Boolean IsMatch(Model.Control control)
        {

            if (_control != control)
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// Sets the field directly, with no clamping and no write-back, because the value already
        /// comes from the model.
        /// </summary>
        private void updateValueFromModel(uint newValue)
        {

            _value = Convert.ToSingle(newValue);
            RaisePropertyChanged("Value");


        }

    }



}
