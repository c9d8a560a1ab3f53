/*
 * Declares a marker attribute that adds no members to ItemAttribute.
 */
using Galmeria.Platform;
using Galmeria.Reflection;

namespace Galmeria.Studio.Reflection
{
    public class ItemAssemblySerializableAttrubute : ItemAttribute
    {
    }

}
