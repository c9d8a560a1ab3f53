/*
 * Names the rounding directions; Nearest is 0, which makes it the default.
 */
namespace Galmeria.RBim.RPlatform.General
{
    public enum RevitRoundingMethod
    {
        Nearest,
        Up,
        Down
    }
}
