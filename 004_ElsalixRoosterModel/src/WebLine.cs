/*
 * Models a line element on a web page whose position, size and orientation are kept as
 * string-valued properties. One constructor builds a new line from arguments, persists it through
 * the database manager inside a single message, then registers it with its page. The other
 * rebuilds a line from an existing message by matching each property's type ID. The Orientation
 * accessor converts between the enum and its stored integer text.
 */
using System;
using System.Windows;
using Elsalix.Rooster.Comm;
using Elsalix.ElsalixFrame.Utilities;
namespace Elsalix.Rooster.Model
{
    public class WebLine :  WebElement
    {
        private const string CLASSNAME = "WebLine";
        private WebElementProperty _orientation;
        /// <summary>
        /// Builds every property before the create call, storing values as text, so a point with X
        /// of 10 gives the X property the value "10".
        /// </summary>
        public WebLine ( ConfigManager configMgr, WebPage page, WebElement.Orientation orientation, Point point, int height, int width )
            :
            base( configMgr, page )
        {
            _elementMessage = new common.messages.model.WebElement();
            _elementMessage.webElementTypeID = 4u;
                _x = new WebElementProperty( _configMgr, (WebElement)this, WebElementPropertyType.X );
                _x.Value = point.X.ToString();
                _y = new WebElementProperty( _configMgr, (WebElement)this, WebElementPropertyType.Y );
                _y.Value = point.Y.ToString();
                _height = new WebElementProperty( _configMgr, (WebElement)this, WebElementPropertyType.Height );
                _height.Value = height.ToString();
                _width = new WebElementProperty( _configMgr, (WebElement)this, WebElementPropertyType.Width );
                _width.Value = width.ToString();
                _orientation = new WebElementProperty( _configMgr, (WebElement)this, WebElementPropertyType.Orientation );
                // Orientation is stored as the enum's integer value rather than its name, and the
                // getter relies on this.
                _orientation.Value = ((int)orientation).ToString();

                // The create call sits between StartMessage and SendMessage, so it goes out in
                // that message; _elementMessage is passed by ref, so the call can replace it.
                MessageBuilder.StartMessage( MessageBuilderFlags.Normal );
                _configMgr.dbManager.CreateWebElement( page.pageMessage, ref _elementMessage );
                MessageBuilder.SendMessage( _configMgr );
                // The line joins the page's element list only after the message has been sent.
                _page.WebElements.Add( (WebElement)this );
        }
        public WebLine( ConfigManager configMgr, WebPage page, common.messages.model.WebElement elementMessage ) : base( configMgr, page, elementMessage )
        {
            // Property types without a case are skipped; a type absent from the message leaves its
            // field unset.
            foreach ( common.messages.model.WebElementProperty prop in elementMessage.webElementProperties)
            {
                switch ( (WebElementPropertyType)prop.webElementPropertyTypeID )
                {
                    case WebElementPropertyType.X:
                        _x = new WebElementProperty( _configMgr, (WebElement)this, prop );
                        break;
                    case WebElementPropertyType.Y:
                        _y = new WebElementProperty( _configMgr, (WebElement)this, prop );
                        break;
                    case WebElementPropertyType.Height:
                        _height = new WebElementProperty( _configMgr, (WebElement)this, prop );
                        break;
                    case WebElementPropertyType.Width:
                        _width = new WebElementProperty( _configMgr, (WebElement)this, prop );
                        break;
                    case WebElementPropertyType.Orientation:
                        _orientation = new WebElementProperty( _configMgr, (WebElement)this, prop );
                        break;
                }
            }
            _page.WebElements.Add( (WebElement)this );
        }
        public Orientation Orientation 
        {
             get 
             { 
                 // Convert.ToInt32 parses the stored integer text and throws FormatException if
                 // the value is not numeric.
                 return (Orientation)Convert.ToInt32( _orientation.Value ) ; 
             }
             set 
             { 
                 Logger.log( ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "Orientation", "", value.ToString() );  
                 _orientation.Value = ((int)value).ToString() ;
             } 
        }
    }
}
