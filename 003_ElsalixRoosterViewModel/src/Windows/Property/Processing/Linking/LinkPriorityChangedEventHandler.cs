using System;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking
{
    /// <summary>
    /// Raised when a link's priority changed, so that a list sorted by priority sorts again.
    /// </summary>
    public delegate void LinkPriorityChangedEventHandler(object sender, EventArgs e);
}
