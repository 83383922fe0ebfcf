/*
 * A bindable list of web pages with a lookup by page ID.
 */
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A collection of WebPage objects
    /// </summary>
    public class WebPageList : ElsalixObservableCollection<WebPage>
    {
        private const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "WebPage";

        public WebPageList()
            : base() { }

        /// <summary>
        /// Linear scan that returns the first page whose ID matches, or null when none does.
        /// </summary>
        public WebPage getByID(uint ID)
        {
            WebPage pageRet = null;

            foreach (WebPage page in this.Items)
            {
                if (page.WebPageID == ID)
                {
                    pageRet = page;
                    break;
                }
            }

            return pageRet;
        }
    }
}
