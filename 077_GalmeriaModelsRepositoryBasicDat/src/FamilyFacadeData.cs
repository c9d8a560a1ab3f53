/*
 * Immutable description of a family facade (its name, properties, identity, accessibility and
 * flags), validated once at construction and exposed through IFamilyFacadeData.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;

using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.BasicData
{
    public sealed class FamilyFacadeData: IFamilyFacadeData
    {
        public FamilyFacadeData(string name, bool isNecessary,
            FamilyAccessibility accessibility, ConstantList<IPropertyData> properties,
            FamilyFacadeId facadeId, bool isEditable, bool isSingleFamily,
            FamilyType type)
        {
            // Only properties, facadeId and name are checked; the boolean flags and the enum
            // values are stored as given, without validation.
            Guard.ThrowIf.Argument.IsStructNotInitialized(properties.IsValid, nameof(properties));
            Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));

            Name = name;
            IsNecessary = isNecessary;
            Properties = properties;
            FacadeId = facadeId;
            Accessibility = accessibility;
            IsEditable = isEditable;
            IsSingleFamily = isSingleFamily;
            Type = type;
        }

        public string Name { get; }

        public ConstantList<IPropertyData> Properties { get; }

        public bool IsNecessary { get; }

        public FamilyFacadeId FacadeId { get; }

        public FamilyAccessibility Accessibility { get; }

        public bool IsEditable { get; }

        public bool IsSingleFamily { get; }

        public FamilyType Type { get; }
    }
}
