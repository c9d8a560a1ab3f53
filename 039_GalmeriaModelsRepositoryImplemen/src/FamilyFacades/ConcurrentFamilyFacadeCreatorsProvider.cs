/*
 * Builds, once in the constructor, a lookup from each family facade id to a creator made by the
 * implementation generator. It reads the predefined and custom facade descriptions from the
 * description provider and feeds both lists, predefined first, into one shared dictionary builder.
 * It then freezes the builder into the FamilyFacadeCreators dictionary, which is exposed unchanged
 * afterwards.
 */
#nullable enable

using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;
using Galmeria.Collections.WriteProtected.Constant.List;
using System;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentFamilyFacadeCreatorsProvider:
        IConcurrentFamilyFacadeCreatorsProvider
    {
        public ConcurrentFamilyFacadeCreatorsProvider(
            IConcurrentFamilyFacadeDescriptionProvider familyFacadeDescriptionProvider,
            IConcurrentFamilyFacadeImplementationGenerator familyFacadeImplementationGenerator)
        {
            // Both dependencies are checked before any is used, so a null argument throws before
            // any description is read or any creator generated.
            Guard.ThrowIf.Argument.IsNull(familyFacadeImplementationGenerator, nameof(familyFacadeImplementationGenerator));

            Guard.ThrowIf.Argument.IsNull(familyFacadeDescriptionProvider, nameof(familyFacadeDescriptionProvider));

            var predefinedFamilyDescriptions = familyFacadeDescriptionProvider.PredefinedFamilyDescriptions;
            var customFamilyDescriptions = familyFacadeDescriptionProvider.CustomFamilyFacadeDescriptions;

            // Capacity is the sum of both counts because each description adds exactly one entry;
            // for example, 3 predefined and 2 custom descriptions give room for 5 creators.
            var familyFacadeCreatorBuilder =
                ConstantDictionary.CreateBuilder<FamilyFacadeId, IFamilyFacadeCreator<IFamilyFacadeBase>>(
                    predefinedFamilyDescriptions.Count +
                    customFamilyDescriptions.Count);

            // Predefined descriptions are viewed as IFamilyFacadeInformationProvider so that the
            // same fill helper, which only needs FacadeId and the provider itself, serves both
            // lists.
            FillFamilyFacadeBuilder(
                familyFacadeCreatorBuilder,
                predefinedFamilyDescriptions.AsReadOnly().ToReadOnly<IFamilyFacadeInformationProvider>(),
                familyFacadeImplementationGenerator);

            // Custom descriptions go into the same builder after the predefined ones, so all
            // facade ids from both lists share one key space.
            FillFamilyFacadeBuilder(
                familyFacadeCreatorBuilder,
                customFamilyDescriptions,
                familyFacadeImplementationGenerator);

            // The builder is not touched after this point; the finished dictionary is the only
            // state the instance keeps.
            FamilyFacadeCreators = familyFacadeCreatorBuilder.MoveToConstant();
        }

        public ConstantDictionary<FamilyFacadeId, IFamilyFacadeCreator<IFamilyFacadeBase>> FamilyFacadeCreators { get; }

        private static void FillFamilyFacadeBuilder(
            ConstantDictionary<FamilyFacadeId, IFamilyFacadeCreator<IFamilyFacadeBase>>.Builder builder,
            ReadOnlyList<IFamilyFacadeInformationProvider> facadeProviders,
            IConcurrentFamilyFacadeImplementationGenerator familyFacadeImplementationGenerator)
        {
            // Each provider yields one entry, keyed by its FacadeId, whose value is the creator
            // the generator produces from that same provider.
            foreach(var familyFacadeWrapper in facadeProviders)
            {
                builder.Add(
                    familyFacadeWrapper.FacadeId,
                    familyFacadeImplementationGenerator.GenerateFamilyFacadeCreator(
                        familyFacadeWrapper));
            }
        }
    }
}
