using Galmeria.Collaboration.VCS;
using Galmeria.Core.Container.ProjectScope;

namespace Galmeria.Collaboration.Serialization;

/// <summary>Serializer for <see cref="Branch"/> instance with information about branch.</summary>
public interface IBranchesSerializer : ISerializer<Branch>, IService<IDataProviderLifetimeTag>
{
}
