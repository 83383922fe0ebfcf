/*
 * Wraps one WebPage together with a Name_VM for its name, so it can be shown as a selectable
 * entry, and reports a match when given an object that equals that page under ==.
 */
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
    public class WebPageSelectorItem_VM : GalaSoft.MvvmLight.ViewModelBase, IMatchable
    {
        public WebPageSelectorItem_VM(WebPage webPage)
        {
            WebPage = webPage;
            WebPageNameVM = new Name_VM(WebPage);
        }

        public Name_VM WebPageNameVM { get; private set; }

        public WebPage WebPage { get; private set; }

        public bool IsMatch(object webPage)
        {
            bool result = WebPage == webPage;
            return result;
        }
    }
}
