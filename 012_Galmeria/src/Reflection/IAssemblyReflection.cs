/*
 * Reflection at assembly level that creates child type reflections; GetSubPropertyValue maps a
 * PropertyInfo to a value.
 */
using System.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Reflection {
    public interface IAssemblyReflection : IReflection<Assembly> {
        ITypeReflection AddTypeReflection();
    }

    public delegate object GetSubPropertyValue(PropertyInfo propertyInfo);
}
