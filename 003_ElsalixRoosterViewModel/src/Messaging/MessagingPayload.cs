using System;

namespace Elsalix.Rooster.ViewModel.Messaging
{
    /// <summary>
    /// What a message between the ViewModel and the View carries: a parameter, the data context
    /// of the window it opens, and a callback that the receiver calls with its answer.
    /// </summary>
    public class MessagingPayload
    {
        public object Parameter { get; set; }

        public object DataContext { get; set; }

        public Action<object> Callback { get; set; }
    }
}
