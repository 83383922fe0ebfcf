using System.ComponentModel;
using System.Threading;

namespace Elsalix.ElsalixFrame.MVVM
{
    /// <summary>
    /// Base of the observable model objects: raises PropertyChanged for a named property and
    /// OnObjectDeleted when the object is deleted.
    /// </summary>
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        #region Events

        public delegate void ObjectDeletedHandler(object sender);

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised once the object has been deleted, so that holders of it can let it go.
        /// </summary>
        public event ObjectDeletedHandler OnObjectDeleted;

        #endregion

        #region Fields

        private readonly SynchronizationContext _context;
        private readonly int _threadId;

        #endregion

        #region Constructors

        /// <summary>
        /// With useCreatorContext, a change raised on another thread than the one that made the
        /// object is handed to that thread's synchronization context (the UI thread's, when the
        /// object was made there). Where the maker had none (console, tests) it is raised on the
        /// calling thread.
        /// </summary>
        protected ObservableObject(bool useCreatorContext)
        {
            if (useCreatorContext)
            {
                _context = SynchronizationContext.Current;
                _threadId = Thread.CurrentThread.ManagedThreadId;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Raises PropertyChanged; off the maker's thread the caller does not wait for it.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName, false);
        }

        /// <summary>
        /// Raises PropertyChanged. On the maker's thread, or without its context, the handlers run
        /// now. Otherwise they run on the maker's context: wait true blocks the caller until they
        /// have run (Send), false lets it go on (Post), so a network thread never waits on a busy
        /// UI thread.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName, bool wait)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler == null)
            {
                return;
            }

            PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
            if (_context == null || Thread.CurrentThread.ManagedThreadId == _threadId)
            {
                handler(this, args);
            }
            else if (wait)
            {
                _context.Send(delegate { handler(this, args); }, null);
            }
            else
            {
                _context.Post(delegate { handler(this, args); }, null);
            }
        }

        /// <summary>
        /// Raises OnObjectDeleted on the calling thread, so the handlers have run when it returns.
        /// </summary>
        protected void RaiseObjectDeleted(object sender)
        {
            ObjectDeletedHandler handler = OnObjectDeleted;
            if (handler != null)
            {
                handler(sender);
            }
        }

        #endregion
    }
}
