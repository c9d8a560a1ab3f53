using Galmeria.ModelsRepository.BasicData.Leaders;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ITemplateLeaderReference facades are equal when all their properties are.
/// </summary>
public static class TemplateLeaderReferenceEqualityComparer
{
    public static bool Equals(ITemplateLeaderReference? a, ITemplateLeaderReference? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.TemplateLeaderId, b.TemplateLeaderId)
            && object.Equals(a.ProductInstanceId, b.ProductInstanceId);
    }
}
