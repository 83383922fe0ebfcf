using System.Text.RegularExpressions;
using Elsalix.ElsalixFrame.Enums;
using Elsalix.ElsalixFrame.Interfaces;

namespace Elsalix.ElsalixFrame.MVVM
{
    /// <summary>
    /// An observable object with a user-editable name and the rules a new name must pass.
    /// </summary>
    public abstract class ObservableRenamable : ObservableObject, IRenamable
    {
        #region Constructors

        protected ObservableRenamable(bool useCreatorContext)
            : base(useCreatorContext)
        {
        }

        #endregion

        #region IRenamable

        public abstract string Name { get; set; }

        /// <summary>
        /// Checks in order: the untrimmed length against MaxNameLength, the trimmed length against
        /// MinNameLength, then ValidNameChars (a match means a character that is not allowed).
        /// </summary>
        public virtual NameValidation NameIsValid(string name)
        {
            if (name.Length > MaxNameLength)
            {
                return NameValidation.TooLong;
            }
            if (name.Trim().Length < MinNameLength)
            {
                return NameValidation.TooShort;
            }
            if (ValidNameChars.Length > 0 && Regex.IsMatch(name, ValidNameChars))
            {
                return NameValidation.InvalidCharacters;
            }
            return NameValidation.Valid;
        }

        public virtual int MaxNameLength
        {
            get { return 80; }
        }

        public virtual int MinNameLength
        {
            get { return 1; }
        }

        /// <summary>
        /// A regex character class of the characters NOT allowed in a name: anything other than
        /// word characters, white space and common punctuation and symbols.
        /// </summary>
        public virtual string ValidNameChars
        {
            get { return "[^\\w\\d\\s@#$%^&*()\\-_+={}[\\]:;!?,./|'~<>`\"\\\\€‚ƒ„…†‡ˆ‰‹‘’“”•–—˜™›¡¢£¤¥¦§¨©ª«¬\u00AD®¯°±²³´µ¶·¸®¹º»¼½¾¿×÷]"; }
        }

        #endregion
    }
}
