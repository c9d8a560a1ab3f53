/*
 * Registers the item reflector and then the enum reflector on the given reflector.
 */
using Galmeria.Reflection;

namespace Galmeria.Studio.Reflection
{
    public static class ReflectorBuilders
    {
        public static void Build(IReflector reflector)
        {
            ItemReflectorBuilder.Build(reflector);
            EnumReflector.Build(reflector);
        }
    }
}
