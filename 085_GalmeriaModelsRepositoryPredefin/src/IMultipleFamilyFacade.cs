/*
 * Gives a multiple-family facade a Name property declared Editable, which combines the constant,
 * formula and discardable edit modes.
 */
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using System.Linq.Expressions;

namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    public interface IMultipleFamilyFacade
    {
        [FamilyProperty("Name", "Name", "Name", PropertyEditMode.Editable)]
        string Name { get; }
    }
}
