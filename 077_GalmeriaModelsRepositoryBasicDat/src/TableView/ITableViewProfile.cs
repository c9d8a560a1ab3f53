/*
 * Declares the facade for a table-view profile, the only family in this set that is a
 * single-family facade, a template product and marked NecessarilyFamily. All its properties are
 * ReadOnly: a global counter start value, content-control settings, a flag for hiding empty
 * columns in the editor, and file paths to Word and DWG templates.
 */
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData.TableView
{
    /// <summary>
    /// Unlike the other table-view facades, this one implements ISingleFamilyFacade and
    /// ITemplateProduct instead of IMultipleFamilyFacade; comparisons go through
    /// TableViewProfileEqualityComparer.
    /// </summary>
    [PredefinedFamily("ACB7CBB8-842B-402B-B9E7-5A9208D8C0AC", "TableViewProfile")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Inaccessible)]
    [NecessarilyFamily]
    [FacadeComparer(typeof(TableViewProfileEqualityComparer))]
    public interface ITableViewProfile : ITemplateProduct, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        [FamilyProperty("GlobalCounterInitialValue", "GlobalCounterInitialValue", "GlobalCounter", PropertyEditMode.ReadOnly)]
        int GlobalCounterInitialValue { get; }


        /// <summary>
        /// ContentControlGroup is an InstanceId filed with the two ControlElements flags under the
        /// TableViewContentControl group.
        /// </summary>
        [FamilyProperty("ContentControlGroup", "TableViewContentControlGroup", "TableViewContentControl", PropertyEditMode.ReadOnly)]
        InstanceId ContentControlGroup { get; }

        [FamilyProperty("ControlElementsFiltering", "ControlElementsFiltering", "TableViewContentControl", PropertyEditMode.ReadOnly)]
        bool ControlElementsFiltering { get; }

        [FamilyProperty("ControlElementsDuplication", "ControlElementsDuplication", "TableViewContentControl", PropertyEditMode.ReadOnly)]
        bool ControlElementsDuplication { get; }


        [FamilyProperty("HideEmptyColumnsInEditor", "HideEmptyColumnsInEditor", "ColumnsProperties", PropertyEditMode.ReadOnly)]
        bool HideEmptyColumnsInEditor { get; }


        /// <summary>
        /// Template paths are CommonValueObjects.FilePath values, written with that prefix because
        /// this file does not import Galmeria.CommonValueObjects.
        /// </summary>
        [FamilyProperty("ExportToWordTemplate", "ExportToWordTemplate", "ExportToWord", PropertyEditMode.ReadOnly)]
        CommonValueObjects.FilePath ExportToWordTemplate { get; }


        /// <summary>
        /// The four DWG-related paths share the ExportToDwg group: one export template plus the
        /// title, first and subsequent page templates.
        /// </summary>
        [FamilyProperty("ExportToDwgTemplate", "ExportToDwgTemplate", "ExportToDwg", PropertyEditMode.ReadOnly)]
        CommonValueObjects.FilePath ExportToDwgTemplate { get; }

        [FamilyProperty("TitlePageTemplate", "TitlePageTemplate", "ExportToDwg", PropertyEditMode.ReadOnly)]
        CommonValueObjects.FilePath TitlePageTemplate { get; }

        [FamilyProperty("FirstPageTemplate", "FirstPageTemplate", "ExportToDwg", PropertyEditMode.ReadOnly)]
        CommonValueObjects.FilePath FirstPageTemplate { get; }

        [FamilyProperty("SubsequentPagesTemplate", "SubsequentPagesTemplate", "ExportToDwg", PropertyEditMode.ReadOnly)]
        CommonValueObjects.FilePath SubsequentPagesTemplate { get; }
    }
}
