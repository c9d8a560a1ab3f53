/*
 * Decides whether a rebuild is needed for one description member, given a read-only set of family
 * id and type pairs.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Galmeria.Collections.WriteProtected.ReadOnly.Set;
using System;

namespace Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations
{
    public interface INeedRebuildProvider
    {
        bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId, Type)> typedFamilies);
    }
}
