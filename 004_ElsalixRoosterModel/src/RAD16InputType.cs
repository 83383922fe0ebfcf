/*
 * RAD16 input types are stored as 0 to 3, from unbalanced plus to condenser mic.
 */
namespace Elsalix.Rooster.Model
{
    enum RAD16InputType
    {
        UnbalancedPlus = 0,
        BalancedLine = 1,
        DynamicMic = 2,
        CondenserMic = 3
    }
}
