/*
 * Declares the read-only GlobalTransformationMatrix family, which holds one transformation matrix.
 */
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData;

[PredefinedFamily("{FCC70871-E268-4E30-B887-20B73219978F}", "GlobalTransformationMatrix")]
[FacadeComparer(typeof(GlobalTransformationMatrixEqualityComparer))]
[FamilyWithLimitedAccess(FamilyAccessibility.ReadOnly)]
public interface IGlobalTransformationMatrix : ISingleFamilyFacade
{
    /// <summary>
    /// Grouped under ModelGraphic with LockState.None. The parameter is named after the family, not
    /// after the member.
    /// </summary>
    [FamilyProperty(nameof(Transformation), ParameterName = "GlobalTransformationMatrix", GroupName = "ModelGraphic",
        LockState = LockState.None)]
    TransformationMatrix Transformation { get; }
}
