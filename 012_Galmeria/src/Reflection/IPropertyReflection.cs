using System.Reflection;

namespace Galmeria.Reflection {
    /// <summary>
    /// Marker for property reflection; adds nothing to the base interface.
    /// </summary>
    public interface IPropertyReflection : ITypeMemberReflection<PropertyInfo> {
    }
}
