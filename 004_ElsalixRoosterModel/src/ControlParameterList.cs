/*
 * Holds an observable collection of ControlParameter items, logs each time one is constructed, and
 * keeps a single stored exception that is cleared once read.
 */
using System;

using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.Model {
	public class ControlParameterList:ElsalixObservableCollection<ControlParameter>{

        #region Private Variables

        private const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "ControlParameterList";
        private System.Exception _exception;

        #endregion

        #region Constructor
        public ControlParameterList()
        {
            // Each construction writes one INFO entry through Logger.
            Logger.log(ElsalixException.Severity.INFO, COMPONENT, CLASSNAME, "Constructor", "Link Operation", "ControlParameterList object created");
        }
        #endregion

        #region Exception  Handling
        public System.Exception exception
        {
            get
            {
                System.Exception returnValue = null;
                if (_exception != null)
                {
                    returnValue = this._exception;
                }
                // Reading clears the stored exception, so a second read returns null until the
                // private setter stores a new one.
                _exception = null;
                return returnValue;
            }
            private set
            {

                _exception = value;
            }

        }
        #endregion
	}
}
