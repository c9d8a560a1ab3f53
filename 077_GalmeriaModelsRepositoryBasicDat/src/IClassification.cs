/*
 * Declares the Classification predefined family as a product filter that carries a classification
 * and a discipline. It is compared by ClassificationEqualityComparer.
 */
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ObjectsClassification;

namespace Galmeria.ModelsRepository.BasicData;

[PredefinedFamily("{2DA9FC67-C64A-471a-B65C-FE7AA62E3D98}", "Classification")]
[FacadeComparer(typeof(ClassificationEqualityComparer))]
public interface IClassification : IProductFilter, ISingleFamilyFacade
{
    /// <summary>
    /// Both values are LockState.Required and sit in the Classification parameter group.
    /// </summary>
    [FamilyProperty(nameof(Classification), ParameterName = "Classification",
        GroupName = "Classification", LockState = LockState.Required)]
    Classification Classification { get; }

    [FamilyProperty(nameof(Discipline), ParameterName = "Discipline",
        GroupName = "Classification", LockState = LockState.Required)]
    Discipline Discipline { get; }
}
