using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Elsalix.ElsalixFrame.MVVM
{
    /// <summary>
    /// The base of the parts' observable lists. Changes are raised on the thread that makes
    /// them; handlers that touch the UI marshal for themselves.
    /// </summary>
    public class ElsalixObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Raises PropertyChanged for a property of a derived list.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
    }
}
