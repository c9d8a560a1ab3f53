/*
 * Derives the family id of a templated leader for one view by passing the reference's template
 * leader id, its product instance id and the given view id to FamilyByTemplateIdProvider.
 */
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.DataProvider;

using Guard;

namespace Galmeria.ModelsRepository.BasicData;

public static class TemplateLeaderReferenceExtensions
{
    public static FamilyId CreateTemplatedLeaderId(this ITemplateLeaderReference templateReference, ViewId viewId)
    {
        ThrowIf.Argument.IsNull(templateReference);
        return FamilyByTemplateIdProvider.CreateFamilyIdByLeaderTemplate(
            templateReference.TemplateLeaderId,
            templateReference.ProductInstanceId,
            viewId);
    }
}
