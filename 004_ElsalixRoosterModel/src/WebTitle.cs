/*
 * Exposes a page's title element, whose first property message holds the title text, under both
 * Text and Name. Text stores any value directly, while Name validates it first: at most 80
 * characters, at least one non-whitespace character, and only characters from ValidNameChars. Both
 * write through WebElementProperty.Value, and the element cannot be reordered.
 */
using System;
using ms = Elsalix.common.messages.model;
using Elsalix.common.messages.ops;
using Elsalix.ElsalixFrame.Enums;
using Elsalix.ElsalixFrame.Utilities;
using System.Text.RegularExpressions;

namespace Elsalix.Rooster.Model
{
    public class WebTitle : WebElement 
    {
        private const string CLASSNAME = "WebTitle";

        private WebElementProperty _title;

        #region Construction/Destruction
        internal WebTitle(ConfigManager configMgr, WebPage page, ms.WebElement elementMsg)
            : base(configMgr, page)
        {
            this._elementMessage = elementMsg;
            this._title = new WebElementProperty(_configMgr, this, elementMessage.webElementProperties[0]);
        }
        #endregion

        public string Text
        {
            get { return _title.Value; }
            set
            {
                this._title.Value = value;
                this.RaisePropertyChanged("Text");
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

        #region name
        private void setName(string newName)
        {
            string functionName = "setName";
            // An invalid name throws an ElsalixException carrying the validation result before
            // anything is stored.
            NameValidation nameChecker = this.NameIsValid(newName);

            if (nameChecker != NameValidation.Valid)
            {
                throw new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, functionName, "Invalid Name: " + nameChecker.ToString());
            }

            Comm.MessageBuilder.StartMessage();  
            this._title.Value = newName;
            Comm.MessageBuilder.SendMessage(_configMgr, false);
            this.RaisePropertyChanged("Name");
        }

        public override NameValidation NameIsValid(string name)
        {
            NameValidation retCode = Elsalix.ElsalixFrame.Enums.NameValidation.Invalid;

            // Checks run in order and the first failure wins. An 81-character name is TooLong even
            // if it also has a bad character, and "   " trims to length 0 and is TooShort.
            if (name.Length > MaxNameLength)
            {
                retCode = NameValidation.TooLong;
            }
            else if (name.Trim().Length < MinNameLength)
            {
                retCode = NameValidation.TooShort;
            }
            else if (Regex.IsMatch(name, ValidNameChars))
            {
                retCode = NameValidation.Invalid;
            }
            else
            {
                retCode = NameValidation.Valid;
            }

            return retCode;
        }

        // Max length 80 char
        public override int MaxNameLength
        {
            get { return 80; }
        }

        // At least 1 chars must exist
        public override int MinNameLength
        {
            get { return 1; }
        }

        // a-z, A-Z, 0-9, space, typical punctuation
        public override string ValidNameChars
        {
            get { return "[^\\w\\d\\s@#$%^&*()\\-_+={}[\\]:;!?,./|'~<>`\"\\\\€‚ƒ„…†‡ˆ‰‹‘’“”•–—˜™›¡¢£¤¥¦§¨©ª«¬\u00AD®¯°±²³´µ¶·¸®¹º»¼½¾¿×÷]"; }
        }

        // Encapsulate the internal _title within name
        public override string Name
        {
            get { return _title.Value; }
            // Setting the same title again skips validation and storage.
            set { if (this._title.Value != value) {setName(value);} }
        }

        #endregion
    }
}
