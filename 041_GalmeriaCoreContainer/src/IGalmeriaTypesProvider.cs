/*
 * Exposes loaded assemblies and their types as constant lists, plus TypeEnumeration queries
 * filtered by attribute or base type.
 */
using System.Reflection;

using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.Core.Container
{
    public interface IGalmeriaTypesProvider
    {
        ConstantList<Assembly> Assemblies { get; }
        ConstantList<Type> Types { get; }
        /// <summary>
        /// Returns a chainable TypeEnumeration that further filters can narrow.
        /// </summary>
        TypeEnumeration EnumerateTypes();
        TypeEnumeration TypesWithAttribute<TAttribute>()
            where TAttribute : Attribute;
        TypeEnumeration TypesWithBase<TBase>();
        TypeEnumeration TypesWithBase(Type baseType);
    }
}
