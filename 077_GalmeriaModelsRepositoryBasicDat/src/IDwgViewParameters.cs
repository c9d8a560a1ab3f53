/*
 * Declares the DwgViewParameters family for view documents. It holds the view scale, the DWG file
 * name and the document scale, all required-locked in the ViewParameters group.
 */
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ModelsRepository.BasicData;

[PredefinedFamily("{352CFC87-EDB9-4FA5-8F0F-FE60F02F5CE4}", "DwgViewParameters")]
[FacadeComparer(typeof(DwgViewParametersEqualityComparer))]
public interface IDwgViewParameters : IViewDocumentFamily, ISingleFamilyFacade
{
    /// <summary>
    /// ViewScale and DwgFileName have EditMode None, so they cannot be edited. DocumentScale has no
    /// such restriction.
    /// </summary>
    [FamilyProperty(nameof(ViewScale), "Scale", "ViewParameters", EditMode = PropertyEditMode.None, LockState = LockState.Required)]
    double ViewScale { get; }

    [FamilyProperty(nameof(DwgFileName), ParameterName = "DwgFileName", GroupName = "ViewParameters", EditMode = PropertyEditMode.None, LockState = LockState.Required)]
    string DwgFileName { get; }

    /// <summary>
    /// Stored under the property name DocumentScale_V2 instead of its member name. Its
    /// PositiveScalar type keeps the scale above zero.
    /// </summary>
    [FamilyProperty("DocumentScale_V2", "DocumentScale", "ViewParameters", LockState = LockState.Required)]
    PositiveScalar DocumentScale { get; }
}
