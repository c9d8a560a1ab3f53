/*
 * Describes IncutPoint, a pairing of a product instance id with a 3D position, to the data
 * provider. It has its own converter and a fixed id.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class IncutPointTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(IncutPoint);

    public string LocalizedName { get; } = Strings.IncutPoint;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("82705602-BD9A-453B-BDCD-810E5A4362F0"));

    public IDtoConverter DtoConverter { get; } = new DtoIncutPointConverter();

    /// <summary>
    /// One of the few definitions here that cannot be used in custom families.
    /// </summary>
    public bool CanUseInCustomFamilies => false;

    public IDataField CreateField()
    {
        // The initial value pairs ProductInstanceId.Empty with the origin Position3D.Zero.
        return new DataField<IncutPoint>(new IncutPoint(ProductInstanceId.Empty, Position3D.Zero));
    }
}
