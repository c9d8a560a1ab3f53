/*
 * Runs as an attribute-marked custom registrator for the application lifetime scope. It collects
 * the types marked with PredefinedFamilyAttribute and those marked with
 * CustomFamilyFacadeAttribute, builds one ConcurrentFamilyFacadeTypesProvider from both lists and
 * returns it as a single instance registration.
 */
namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    using Galmeria.Container;
    using Galmeria.Container.Registration;
    using Galmeria.Core.Container;
    using Galmeria.Core.Container.Attributes;
    using Galmeria.Core.Container.LifetimeScopes;
    using Galmeria.ModelsRepository.PredefinedFamilies;
    using Galmeria.Collections.WriteProtected.Constant.List;
    using System.Collections.Generic;

    [CustomRegistrator]
    internal sealed class FamilyFacadeTypesProviderRegistrator: ICustomRegistrator<IApplicationLifetimeTag>
    {
        public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IGalmeriaTypesProvider typesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider);
            // Each type query is copied into a constant list at once, so the provider sees the set
            // of types found at registration time.
            var predefinedFamiliesFacades = typesProvider
                .TypesWithAttribute<PredefinedFamilyAttribute>()
                .ToConstantList();
            var customFamilyFacades = typesProvider
                .TypesWithAttribute<CustomFamilyFacadeAttribute>()
                .ToConstantList();
            var provider = new ConcurrentFamilyFacadeTypesProvider(predefinedFamiliesFacades, customFamilyFacades);
            return new IRegistration<IApplicationLifetimeTag>[]
            {
                new InstanceRegistration<IApplicationLifetimeTag>(provider)
            };
        }
    }
}
