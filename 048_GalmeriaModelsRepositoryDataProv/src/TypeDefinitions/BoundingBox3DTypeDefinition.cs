/*
 * Describes BoundingBox3D as a field type. It pairs its CLR type, localized name and fixed
 * identifier with a dedicated DTO converter and a factory for new fields.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Common;
using System;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class BoundingBox3DTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(BoundingBox3D);

    public string LocalizedName { get; } = Resources.Strings.BoundingBox3D;

    public TypeDefinitionId TypeDefinitionId { get; } =
        new TypeDefinitionId(new Guid("515599B5-0CF5-4ACD-80D1-F8C227999F6E"));

    public bool CanUseInCustomFamilies => true;

    public IDtoConverter DtoConverter { get; } = new DtoBoundingBox3DConverter();

    public IDataField CreateField()
    {
        // No shared default is used here: each new field gets a box built from two Position3D.Zero
        // arguments.
        return new DataField<BoundingBox3D>(new BoundingBox3D(Position3D.Zero, Position3D.Zero));
    }
}
