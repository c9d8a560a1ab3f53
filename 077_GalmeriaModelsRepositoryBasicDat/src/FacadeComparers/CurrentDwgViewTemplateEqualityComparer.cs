using Galmeria.ModelsRepository.BasicData.DwgViewTemplate;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ICurrentDwgViewTemplate facades are equal when all their properties are.
/// </summary>
public static class CurrentDwgViewTemplateEqualityComparer
{
    public static bool Equals(ICurrentDwgViewTemplate? a, ICurrentDwgViewTemplate? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.TemplateProductId, b.TemplateProductId);
    }
}
