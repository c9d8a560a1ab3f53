/*
 * Registers Position3D with the data provider under a fixed type id, paired with
 * DtoPosition3DConverter and usable in custom families.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class Position3DTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(Position3D);

    public string LocalizedName { get; } = Strings.Position3D;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("E7619792-3994-48D4-91DD-BA364036B168"));

    public IDtoConverter DtoConverter { get; } = new DtoPosition3DConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // New fields start at the origin, Position3D.Zero, the same point IncutPoint uses as its
        // blank position.
        return new DataField<Position3D>(Position3D.Zero);
    }
}
