using Galmeria.Collaboration.VCS;
using Galmeria.Core.Container.ProjectScope;

namespace Galmeria.Collaboration.Serialization;

/// <summary>Serializer for <see cref="Transaction"/> instance.</summary>
public interface ITransactionsSerializer : ISerializer<Transaction>, IService<IDataProviderLifetimeTag>
{
}
