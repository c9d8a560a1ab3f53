/*
 * Declares an empty attribute deriving from ItemAttribute that adds no members.
 */
namespace Galmeria.OPS
{
    public class OpsExtendedCableDicFieldAttribute : Galmeria.Reflection.ItemAttribute
    {
    }

}
