/*
 * Collects the family facade IDs that take part in matching for a product or a product instance.
 * Both entry points pass a family composition to ProvideAllSingleVisibleFacadeIds, which lazily
 * yields the facade IDs of single, non-hidden families. An instance that carries the DWG view
 * template graphical layout family is handled differently. Its product is looked up and the chain
 * matcher → instance filters → family filters is followed. The facade IDs selected by those
 * filters come first, followed by the instance's own visible single families.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.Products;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.Utils;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentFamiliesForMatchingProvider : IConcurrentFamiliesForMatchingProvider
{
    public IEnumerable<FamilyFacadeId> Provide(IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        return ProvideAllSingleVisibleFacadeIds(product.AsFamilyComposition());
    }

    public IEnumerable<FamilyFacadeId> Provide(IRepositoryReadAccess readAccess, IReadOnlyProductInstance productInstance)
    {
        Guard.ThrowIf.Argument.IsNull(productInstance);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        if (!productInstance.ContainsPredefinedFamilies<BasicData.DwgViewTemplate.IDwgViewTemplateGraphicalLayout>())
        {
            return ProvideAllSingleVisibleFacadeIds(productInstance.AsFamilyComposition());
        }

        // If the owning product is missing from the read access, the result is an empty sequence,
        // without even the instance's own families.
        if (!readAccess.TryGetProduct(productInstance.Id.DataObjectId.ModelId, out var product))
        {
            return Enumerable.Empty<FamilyFacadeId>();
        }

        // Single throws if no matcher, or more than one, points at this instance's graphical
        // layout. It runs eagerly, before the lazy sequence is returned.
        var matcherId = product.GetPredefinedFacades<BasicData.DwgViewTemplate.IDwgViewTemplateGraphicalLayoutMatcher>()
            .Single(m => m.GraphicalLayoutId == productInstance.Id).FamilyId;

        // The IDs are materialised into a list, so the Contains check below searches a fixed list
        // instead of re-running this query for every family filter.
        var instanceFilters = product
            .GetPredefinedFacades<BasicData.DwgViewTemplate.IDwgViewTemplateInstanceFilter>()
            .Where(f => matcherId.AsUntyped() == f.GraphicalLayoutMatcherId)
            .Select(f => f.FamilyId.AsUntyped())
            .ToConstantList();

        // Duplicates are not removed, so an ID chosen by a filter that is also a visible single
        // family of the instance appears twice.
        return product
            .GetPredefinedFacades<BasicData.DwgViewTemplate.IDwgViewTemplateFamilyFilter>()
            .Where(f => instanceFilters.Contains(f.OwningInstanceFilterId))
            .Select(f => f.SelectedFamilyFacadeId)
            .Concat(ProvideAllSingleVisibleFacadeIds(productInstance.AsFamilyComposition()));
    }

    private static IEnumerable<FamilyFacadeId> ProvideAllSingleVisibleFacadeIds(IReadOnlyFamilyComposition familyComposition)
    {
        foreach (var family in familyComposition.Families)
        {
            var familyDescription = family.FamilyDescription;
            if (familyDescription is { IsSingleFamily: true, Accessibility: not PredefinedFamilies.FamilyAccessibility.Hidden })
            {
                yield return family.FamilyDescription.FacadeId;
            }
        }
    }
}
