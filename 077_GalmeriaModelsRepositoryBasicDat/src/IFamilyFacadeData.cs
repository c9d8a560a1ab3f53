/*
 * Describes a family facade's metadata: its name, property list, id, accessibility and family
 * type. It also has flags for whether the family is necessary, editable and single-family.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.BasicData;

public interface IFamilyFacadeData
{
    string Name { get; }
    ConstantList<IPropertyData> Properties { get; }
    bool IsNecessary { get; }
    FamilyFacadeId FacadeId { get; }
    FamilyAccessibility Accessibility { get; }
    bool IsEditable { get; }
    bool IsSingleFamily { get; }
    FamilyType Type { get; }
}
