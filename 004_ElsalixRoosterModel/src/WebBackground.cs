/*
 * Wraps a page's background element message and exposes whether the background follows the theme,
 * plus its colour, as bindable properties. Each set goes through WebElementProperty.Value, which
 * writes the database and regenerates the owning page's content. The background cannot be
 * reordered on the page.
 */
using System;
using ms = Elsalix.common.messages.model;
using Elsalix.ElsalixFrame.Enums;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.Model
{
    public class WebBackground : WebElement 
    {
        private const string CLASSNAME = "WebBackground";

        private WebElementProperty _useTheme;
        private WebElementProperty _color;

        #region Construction/Destruction
        internal WebBackground(ConfigManager configMgr, WebPage page, ms.WebElement elementMsg)
            : base(configMgr, page)
        {
            this._elementMessage = elementMsg;
            // Only the two background property types are bound and any other type in the message
            // is ignored. A type that is absent leaves its field null, so UseTheme or Color then
            // fails on use.
            foreach (var wep in elementMessage.webElementProperties)
            {
                WebElementPropertyType wepType = (WebElementPropertyType)wep.webElementPropertyTypeID;
                switch (wepType)
                {
                    case WebElementPropertyType.BackgroundColorUseTheme:
                        this._useTheme = new WebElementProperty(configMgr, this, wep);
                        break;
                    case WebElementPropertyType.BackgroundColor:
                        this._color = new WebElementProperty(configMgr, this, wep);
                        break;
                }
            }
        }
        #endregion

        public bool UseTheme
        {
            // "true" in any letter case, or exactly "1", counts as true; "0", "false" or anything
            // else reads as false.
            get { return (_useTheme.Value.ToLower() == "true" || _useTheme.Value == "1") ? true : false; }
            set 
            {
                Logger.log(ElsalixException.Severity.Warning, COMPONENT, CLASSNAME, "BackgroundUseTheme", "", value.ToString());
                if (value) { _useTheme.Value = "1"; } else { _useTheme.Value = "0"; }
                this.RaisePropertyChanged("UseTheme");
            }
        }

        public string Color
        {
            get { return _color.Value; }
            set
            {
                this._color.Value = value;
                this.RaisePropertyChanged("Color");
            }
        }

        /// <summary>
        /// The background keeps a fixed place, so both reordering calls throw.
        /// </summary>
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
