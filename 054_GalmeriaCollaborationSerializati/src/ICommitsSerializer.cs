using Galmeria.Collaboration.VCS;
using Galmeria.Core.Container.ProjectScope;

namespace Galmeria.Collaboration.Serialization;

/// <summary>Serializer for <see cref="Commit"/> instance with commit information.</summary>
public interface ICommitsSerializer : ISerializer<Commit>, IService<IDataProviderLifetimeTag>
{
}
