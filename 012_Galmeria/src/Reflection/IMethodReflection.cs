using System.Reflection;

namespace Galmeria.Reflection {
    /// <summary>
    /// Marker for method reflection; adds nothing to the base interface.
    /// </summary>
    public interface IMethodReflection : ITypeMemberReflection<MethodInfo> {
    }
}
