/*
 * Feedback suppressor mode, stored as 0 for Normal and 1 for Auto.
 */
namespace Elsalix.Rooster.Model
{
    public enum FeedbackSuppressorMode
    {
        Normal = 0,
        Auto = 1
    }
}
