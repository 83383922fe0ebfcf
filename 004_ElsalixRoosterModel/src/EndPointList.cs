/*
 *   OBJECT FUNCTIONALITY: EndPointList
 *
 *      Wraps a list of EndPoints.
 */

using System;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// An observable collection of EndPoint items whose only addition is a one-shot exception slot.
    /// </summary>
    public class EndPointList : ElsalixObservableCollection<EndPoint>
    {
        private const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "EndPointList";

        private Exception _exception;

        public Exception exception
        {
            // Read-and-clear: the getter returns the stored exception and resets it to null, so a
            // second read right after returns null.
            get
            {
                Exception ex = null;

                if (_exception != null)
                {
                    ex = _exception;
                }

                _exception = null;

                return ex;
            }

            private set
            {
                _exception = value;
            }
        }


        #region constructors

        //----------------------------------------
        // constructors 
        //----------------------------------------

        public EndPointList()
        {
        }

        #endregion constructors
    }

}
