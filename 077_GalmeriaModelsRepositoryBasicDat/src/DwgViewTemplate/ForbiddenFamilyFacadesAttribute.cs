/*
 * Field attribute listing the family facade types marked as forbidden, stored as given and exposed
 * through a read-only list.
 */
using System;
using Guard;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ModelsRepository.BasicData.DwgViewTemplate;

[AttributeUsage(AttributeTargets.Field)]
public sealed class ForbiddenFamilyFacadesAttribute : Attribute {
    private readonly Type[] _familyFacadeTypes;

    public ForbiddenFamilyFacadesAttribute(params Type[] familyFacadeTypes) {
        // With params, a call with no types yields a zero-length array; null arrives only when
        // passed explicitly.
        ThrowIf.Argument.IsNull(familyFacadeTypes, nameof(familyFacadeTypes));
        _familyFacadeTypes = familyFacadeTypes;
    }

    public ReadOnlyList<Type> FamilyFacadeTypes => (ReadOnlyList<Type>)_familyFacadeTypes;
}
