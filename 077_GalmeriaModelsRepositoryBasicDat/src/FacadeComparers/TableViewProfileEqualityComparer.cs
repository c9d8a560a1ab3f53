/*
 * Compares two table-view profile facades on the global counter start value, the content-control
 * group, the filtering and duplication control settings, the hide-empty-columns setting and the
 * five export and page templates, returning false at the first difference.
 */
using Galmeria.ModelsRepository.BasicData.TableView;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ITableViewProfile facades are equal when all their properties are.
/// </summary>
public static class TableViewProfileEqualityComparer
{
    public static bool Equals(ITableViewProfile? a, ITableViewProfile? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        // Templates go through object.Equals, so whether two distinct template objects match
        // depends on their own Equals.
        return object.Equals(a.GlobalCounterInitialValue, b.GlobalCounterInitialValue)
            && object.Equals(a.ContentControlGroup, b.ContentControlGroup)
            && object.Equals(a.ControlElementsFiltering, b.ControlElementsFiltering)
            && object.Equals(a.ControlElementsDuplication, b.ControlElementsDuplication)
            && object.Equals(a.HideEmptyColumnsInEditor, b.HideEmptyColumnsInEditor)
            && object.Equals(a.ExportToWordTemplate, b.ExportToWordTemplate)
            && object.Equals(a.ExportToDwgTemplate, b.ExportToDwgTemplate)
            && object.Equals(a.TitlePageTemplate, b.TitlePageTemplate)
            && object.Equals(a.FirstPageTemplate, b.FirstPageTemplate)
            && object.Equals(a.SubsequentPagesTemplate, b.SubsequentPagesTemplate);
    }
}
