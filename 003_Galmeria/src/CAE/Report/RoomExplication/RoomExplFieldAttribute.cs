/*
 * Marker attribute that declares no members beyond ItemAttribute.
 */
using Galmeria.Reflection;

namespace Galmeria.CAE.Report.RoomExplication
{
    public class RoomExplFieldAttribute : ItemAttribute
    {
    }
}
