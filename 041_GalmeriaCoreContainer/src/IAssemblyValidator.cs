using System.Reflection;

using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.Core.Container
{
    /// <summary>
    /// Checks the scanned Galmeria assemblies; reports a fault by throwing.
    /// </summary>
    public interface IAssemblyValidator
    {
        void Validate(ConstantList<Assembly> assemblies);
    }
}
