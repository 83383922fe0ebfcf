namespace Elsalix.ElsalixFrame.Enums
{
    /// <summary>
    /// The result of checking a proposed name. Parts written at different times spell some results
    /// differently; those names stand for the same result.
    /// </summary>
    public enum NameValidation
    {
        Valid,
        VALID = Valid,
        Ok = Valid,
        Pass = Valid,
        Value = Valid,
        TooLong,
        TOO_LONG = TooLong,
        NameTooLong = TooLong,
        LengthMaximumExceeded = TooLong,
        MaximumNameLenthMet = TooLong,
        TooShort,
        TOO_SHORT = TooShort,
        NameTooShort = TooShort,
        LengthMinimumViolated = TooShort,
        MinimumNameLenthMet = TooShort,
        InvalidCharacters,
        INVALID_CHARACTERS = InvalidCharacters,
        InvalidChars = InvalidCharacters,
        NotAllowedCharacters = InvalidCharacters,
        Invalid = InvalidCharacters,
        NameNotUnique,
        NameNotAllowed,
        Reserved = NameNotAllowed
    }
}
