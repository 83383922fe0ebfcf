/*
 * Stores edge view models keyed by their Edge, so each edge appears at most once; adding a second
 * item with the same edge throws.
 */
using System.Collections.ObjectModel;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
    public class WebPageItemEdgeCollection : KeyedCollection<WEB_ELEMENT_EDGE, WebPageItemEdge_VM>
    {
        protected override WEB_ELEMENT_EDGE GetKeyForItem(WebPageItemEdge_VM webPageItemEdgeVM)
        {
            return webPageItemEdgeVM.Edge;
        }
    }
}
