#region References

using Elsalix.ElsalixFrame.Utilities;
using Elsalix.ElsalixFrame.MVVM;
#endregion

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A sequenced list of Web Elements.
    /// </summary>
    public class WebElementList : ElsalixObservableCollection<WebElement>
    {
        #region Constants
        private const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "WebElementList";
        #endregion

        /// <summary>
        /// A constructor.
        /// </summary>
        public WebElementList()
            : base()
        {
        }

        #region internal Methods
        /// <summary>
        /// Get a particular web element specified by looking up its WebElementID.
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        internal WebElement getByID(uint ID)
        {
            WebElement e = null;
            // Linear scan that returns the first element with the ID, or null when none matches.
            foreach (WebElement u in Items)
            {
                if (u.WebElementID == ID)
                {
                    e = u;
                    break;
                }
            }
            return e;
        }

        /// <summary>
        /// Move a particular web-element to the top of the sequence.
        /// This effectively makes the web element display as the top most (Z-order)
        /// web element.
        /// </summary>
        /// <param name="element"></param>
        internal void moveToTop(WebElement element)
        {
            // Moving to index 0 is treated as top most, so the order written into the page puts
            // the earliest element on top. IndexOf returns -1 for an element not in the list, and
            // Move then throws.
            this.Move(IndexOf(element), 0);
            // Sequence values must be rebuilt after every move so they stay equal to list
            // position.
            reSequence();
        }

        /// <summary>
        /// Move a particular web-element to the bottom of the sequence.
        /// This effectively makes the web element display as the bottom most 
        /// (Z-order) web element.
        /// </summary>
        /// <param name="element"></param>
        internal void moveToBottom(WebElement element)
        {
            // Same as moveToTop, but to the last index; an element not in the list throws.
            this.Move(IndexOf(element), this.Count - 1);
            reSequence();
        }

        /// <summary>
        /// A method to call to re-sequence the sequence 0,1,2....
        /// </summary>
        private void reSequence()
        {
            // Sequence numbers run 0, 1, 2 in list order with no gaps; for three items they become
            // 0, 1 and 2.
            uint i = 0;
            foreach (WebElement u in Items)
            {
                u.Sequence = i;
                i += 1;
            }
        }
        #endregion
    }
}
