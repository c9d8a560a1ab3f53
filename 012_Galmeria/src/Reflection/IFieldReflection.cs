using System.Reflection;

namespace Galmeria.Reflection {
    /// <summary>
    /// Marker for field reflection; adds nothing to the base interface.
    /// </summary>
    public interface IFieldReflection : ITypeMemberReflection<FieldInfo> {
    }
}
