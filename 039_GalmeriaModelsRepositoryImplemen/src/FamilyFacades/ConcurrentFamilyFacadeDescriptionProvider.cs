/*
 * Turns the facade types from the types provider into two description lists, computed once in the
 * constructor. Each predefined type becomes a PredefinedFamilyDescription that shares the resource
 * manager, initializer and property description providers. Each custom type is wrapped in a
 * CustomFamilyFacadeInformationProvider.
 */
#nullable enable

using System;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ResourceHelpers;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentFamilyFacadeDescriptionProvider:
        IConcurrentFamilyFacadeDescriptionProvider
    {
        public ConcurrentFamilyFacadeDescriptionProvider(
            IConcurrentFamilyFacadeTypesProvider familyFacadeTypesProvider,
            IConcurrentResourceManagerProvider resourceManagerProvider,
            IConcurrentPredefinedFamilyInitializerAdapterProvider familyInitializerProvider,
            IPredefinedFamilyPropertyDescriptionProvider propertyDescriptionProvider)
        {
            // All four dependencies are checked up front, because the predefined descriptions
            // capture three of them and a null would otherwise surface later inside a description.
            Guard.ThrowIf.Argument.IsNull(familyFacadeTypesProvider, nameof(familyFacadeTypesProvider));

            Guard.ThrowIf.Argument.IsNull(resourceManagerProvider, nameof(resourceManagerProvider));
            Guard.ThrowIf.Argument.IsNull(familyInitializerProvider, nameof(familyInitializerProvider));
            Guard.ThrowIf.Argument.IsNull(propertyDescriptionProvider, nameof(propertyDescriptionProvider));

            PredefinedFamilyDescriptions =
                familyFacadeTypesProvider.PredefinedFacadeTypes
                    .ToConstantList<Type, IPredefinedFamilyDescription>(x =>
                    {
                        return new PredefinedFamilyDescription(
                            x,
                            resourceManagerProvider,
                            familyInitializerProvider,
                            propertyDescriptionProvider);
                    });

            CustomFamilyFacadeDescriptions =
                familyFacadeTypesProvider.CustomFacadeTypes
                    .ToConstantList(
                        type =>
                            (IFamilyFacadeInformationProvider)new CustomFamilyFacadeInformationProvider(type));
        }

        public ConstantList<IPredefinedFamilyDescription> PredefinedFamilyDescriptions { get; }

        public ConstantList<IFamilyFacadeInformationProvider> CustomFamilyFacadeDescriptions { get; }
    }
}
