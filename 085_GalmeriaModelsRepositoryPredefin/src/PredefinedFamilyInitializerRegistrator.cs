/*
 * Container registrator for the application lifetime scope. It takes the types the provider
 * reports with PredefinedFamilyInitializerAttribute and runs the assignability check against
 * IPredefinedFamilyInitializer. Each remaining type becomes a per-request registration. ToList
 * forces the whole chain here, so any failure from the check surfaces inside GetRegistrations.
 */
using Galmeria.Core.Container;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Container;
using Galmeria.Container.Registration;
using Guard;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

[CustomRegistrator]
internal sealed class PredefinedFamilyInitializerRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
  public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IGalmeriaTypesProvider typesProvider)
  {
    Guard.ThrowIf.Argument.IsNull(typesProvider);

    return typesProvider
      .TypesWithAttribute<PredefinedFamilyInitializerAttribute>()
      .ThrowIfNotAssignableTo<IPredefinedFamilyInitializer>()
      .Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
      .ToList();
  }
}
