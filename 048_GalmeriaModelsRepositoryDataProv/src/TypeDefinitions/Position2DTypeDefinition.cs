/*
 * Describes the Position2D value object to the data provider, with its own converter, a fixed id
 * and permission for custom families.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class Position2DTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(Position2D);

    public string LocalizedName { get; } = Strings.Position2D;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("8A042F55-456E-4C2D-8EBB-06C7C21E7222"));

    public IDtoConverter DtoConverter { get; } = new DtoPosition2DConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // New fields start at the origin, Position2D.Zero.
        return new DataField<Position2D>(Position2D.Zero);
    }
}
