/*
 * Registers InstanceId with the data provider under a fixed type id, using its own DTO converter.
 * The type is allowed in custom families.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class InstanceIdTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(InstanceId);

    public string LocalizedName { get; } = Strings.InstanceId;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{B24C1D7C-1998-47C3-B987-7F78AE0AD9DA}"));

    public IDtoConverter DtoConverter { get; } = new DtoInstanceIdConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // EmptyId is declared further down, but as a static readonly field it is initialized
        // before any instance exists, so it is ready here.
        return new DataField<InstanceId>(EmptyId);
    }

    /// <summary>
    /// Both the model part and the object part of the id use Guid.Empty. This one shared value is
    /// passed to every new field.
    /// </summary>
    private static readonly InstanceId EmptyId = new(new RepositoryObjectId(new ModelId(Guid.Empty), new ModelObjectId(Guid.Empty)));
}
