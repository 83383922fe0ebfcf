using Elsalix.ElsalixFrame.Enums;

namespace Elsalix.ElsalixFrame.Interfaces
{
    /// <summary>
    /// An object whose name the user may change, and the check a proposed name must pass.
    /// </summary>
    public interface IRenamable
    {
        string Name { get; set; }

        NameValidation NameIsValid(string name);
    }
}
