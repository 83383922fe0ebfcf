/*
 * Declares a single check of whether an implementer corresponds to a given object.
 */
namespace Elsalix.Rooster.ViewModel.Common
{
    public interface IMatchable
    {
        bool IsMatch(object compareTo);
    }
}
