using Galmeria.ModelsRepository.BasicData.DwgViewTemplate;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IDwgViewTemplateGraphicalLayout facades are equal when all their properties are.
/// </summary>
public static class DwgViewTemplateGraphicalLayoutEqualityComparer
{
    public static bool Equals(IDwgViewTemplateGraphicalLayout? a, IDwgViewTemplateGraphicalLayout? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.GraphicalLayoutKind, b.GraphicalLayoutKind);
    }
}
