using ms = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Wraps one property message of an element. Value holds the property's data as a string, and a
    /// write saves it and regenerates the owning page's content.
    /// </summary>
    public class WebElementProperty
    {
        private ConfigManager _configMgr;
        private WebElement _element;
        private ms.WebElementProperty _propertyMsg;

        /// <summary>
        /// Creates a new property message of the given type and adds it to the element's message.
        /// </summary>
        /// <param name="configMgr">the system configuration manager</param>
        /// <param name="element">the element associated with the property</param>
        /// <param name="type">the type of the property</param>
        internal WebElementProperty(ConfigManager configMgr, WebElement element, WebElement.WebElementPropertyType type)
        {
            _configMgr = configMgr;
            _element = element;

            _propertyMsg = new ms.WebElementProperty();
            _propertyMsg.webElementPropertyTypeID = (uint)type;
            // Appends to the element's message, so the new property is serialised along with the
            // element.
            element.elementMessage.webElementProperties.Add(_propertyMsg);
        }

        /// <summary>
        /// Creates an object matched to a web element property message created by another process.
        /// </summary>
        /// <param name="configMgr">the system configuration manager</param>
        /// <param name="element">the element associated with the property</param>
        /// <param name="propertyMsg">the message data for the property</param>
        internal WebElementProperty(ConfigManager configMgr, WebElement element, ms.WebElementProperty propertyMsg)
        {
            _configMgr = configMgr;
            _element = element;
            _propertyMsg = propertyMsg;
        }
        
        /// <summary>
        /// Sets the value of this property. This function optionally stores the new value in the RDC, which is useful when
        /// combining a number of changes to multiple properties into a single update at the end of the process.
        /// </summary>
        /// <param name="value">the new value associated with this property</param>
        /// <param name="updateDB">a flag to indicate whether the database should be updated now or not</param>
        internal void setValue(string value, bool updateDB = false)
        {
            // The message data changes right away. When updateDB is false, nothing is saved and
            // the page content is not regenerated.
            _propertyMsg.data = value;
            if (updateDB)
            {
                _configMgr.dbManager.UpdateWebElementProperty(_propertyMsg);
                // The database is updated first, so the page that is regenerated reflects the
                // saved value.
                _configMgr.WebManager.UpdateWebPageContent(this._element.ParentPage, WebManager.WebContentAction.Update);
            }
        }

        internal string Value
        {
            get { return _propertyMsg.data; }
            set
            {
                    // Each assignment is its own start/send batch.
                    Comm.MessageBuilder.StartMessage();     
                    setValue(value, true);
                    Comm.MessageBuilder.SendMessage(_configMgr, false);
            }
        }
    }
}
