/*
 * Enumerates structural roles for family instances; Beam is 0, the default.
 */
namespace Galmeria.RBim.RPlatform.General
{
    public enum RevitStructuralType
    {
        Beam,
        Brace,
        Column,
        Footing,
        NonStructural,
        UnknownFraming
    }
}
