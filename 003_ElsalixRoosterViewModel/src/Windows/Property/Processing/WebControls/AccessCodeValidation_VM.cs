/*
 * Validates and holds an access code through the renamable-name mechanism: Name reads and writes
 * the code, NameIsValid checks a proposed code against the length limits and allowed characters,
 * and the Name_VM built on this object is released by Cleanup.
 */
namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
public class AccessCodeValidation_VM : ElsalixFrame.MVVM.ObservableRenamable
{
    #region Constructor

    public AccessCodeValidation_VM(string accessCode = "")
        : base(true)
    {
        _accessCode = accessCode;
        NameVM = new Rooster.ViewModel.Common.Name_VM(this);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Prepares the object for destruction, freeing owned references so that other objects know they are no longer able to use this object.
    /// </summary>
    public void Cleanup()
    {
        NameVM.Cleanup();
    }

    public Rooster.ViewModel.Common.Name_VM NameVM { get; set; }

    /// <summary>
    /// Checks run in order and the first failure wins; name must not be null. Examples: 21
    /// characters gives TooLong even if some are spaces, " a " trims to one character and gives
    /// TooShort, "ab!" gives InvalidChars, "ab12" passes.
    /// </summary>
    public override ElsalixFrame.Enums.NameValidation NameIsValid(string name)
    {
        // First do the easy ones

        if (name.Length > MaxNameLength)
        {
            return ElsalixFrame.Enums.NameValidation.TooLong;
        }
        if (name.Trim().Length < MinNameLength)
        {
            return ElsalixFrame.Enums.NameValidation.TooShort;
        }
        // The pattern matches any character outside ASCII letters and digits, so any match, a
        // space included, means the code is invalid.
        if (System.Text.RegularExpressions.Regex.IsMatch(name, ValidNameChars))
        {
            return ElsalixFrame.Enums.NameValidation.InvalidChars;
        }

        return ElsalixFrame.Enums.NameValidation.Pass;
    }

    public override int MaxNameLength
    {
        get { return 20; }
    }

    public override int MinNameLength
    {
        get { return 2; }
    }

    public override string ValidNameChars
    {
        get
        {
            return "[^a-zA-Z0-9]";
        }
    }

    public override string Name
    {
        get
        {
            return _accessCode;
        }
        set
        {
            if (_accessCode != value)
            {
                _accessCode = value;
                RaisePropertyChanged("Name", false);
            }
        }
    }

    #endregion

    #region Private Data

    private string _accessCode = string.Empty;


    #endregion
}
}
