/*
 * Asks the types provider for every type marked with AtomicOperationSerializerAttribute and
 * registers each one with the container as a per-request registration for
 * IDataProviderLifetimeTag.
 */
using Galmeria.Container;
using Galmeria.Container.Registration;
using Galmeria.Core.Container;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers;

[CustomRegistrator]
internal sealed class AtomicOperationSerializerRegistrator: ICustomRegistrator<IDataProviderLifetimeTag>
{
    /// <inheritdoc/>
    public IReadOnlyList<IRegistration<IDataProviderLifetimeTag>> GetRegistrations(
        IGalmeriaTypesProvider typesProvider)
    {
        ThrowIf.Argument.IsNull(typesProvider);
        // Each marked type becomes one registration, and the list is empty when no type is marked.
        return typesProvider.TypesWithAttribute<AtomicOperationSerializerAttribute>()
            .Select(type => new PerRequestRegistration<IDataProviderLifetimeTag>(type))
            .ToList();
    }
}
