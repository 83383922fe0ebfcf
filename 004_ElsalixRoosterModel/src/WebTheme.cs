/*
 * Exposes a page's theme element, whose first property message holds the selected theme as an
 * integer string; "3" reads back as the Theme member with value 3. Writes save through
 * WebElementProperty.Value, and the element cannot be reordered.
 */
using System;
using ms = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    public class WebTheme : WebElement
    {
        private const string CLASSNAME = "WebTheme";

        private WebElementProperty _theme;

        internal WebTheme(ConfigManager configMgr, WebPage page, ms.WebElement elementMsg)
            : base(configMgr, page)
        {
            this._elementMessage = elementMsg;
            // The element message must carry at least one property.
            this._theme = new WebElementProperty(_configMgr, this, elementMsg.webElementProperties[0]);
        }

        public Theme Theme
        {
            get { return (Theme)Convert.ToInt32(_theme.Value); }
            set
            {
                this._theme.Value = ((int)value).ToString();
                this.RaisePropertyChanged("Theme");
            }
        }

        public override void MoveToTop()
        {
            throw new InvalidOperationException();
        }

        public override void MoveToBottom()
        {
            throw new InvalidOperationException();
        }
    }
}
