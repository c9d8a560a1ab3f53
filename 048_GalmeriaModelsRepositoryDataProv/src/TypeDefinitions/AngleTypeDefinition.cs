/*
 * Describes Angle as a field type. It bundles the CLR type, localized display name, fixed Guid
 * identifier, DTO converter and a factory for new fields, and it allows use in custom families.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Common;
using System;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class AngleTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(Angle);

    public string LocalizedName { get; } = Resources.Strings.Angle;

    public TypeDefinitionId TypeDefinitionId { get; } =
        new TypeDefinitionId(new Guid("5CD12307-E10B-4f2b-B6D8-4D63CDD3CFD0"));

    public bool CanUseInCustomFamilies => true;

    public IDtoConverter DtoConverter { get; } = new DtoAngleConverter();

    public IDataField CreateField()
    {
        // New fields start at Angle.Default rather than a value built here.
        return new DataField<Angle>(Angle.Default);
    }
}
