/*
 * Describes byte[] as a field type. Values pass through the generic default converter, and custom
 * families may use it.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using System;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class ByteArrayTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(byte[]);

    public string LocalizedName { get; } = Resources.Strings.ByteArray;

    public TypeDefinitionId TypeDefinitionId { get; } =
        new TypeDefinitionId(new Guid("{5A7F8E69-E362-43F2-8819-717AE33A7D03}"));

    public bool CanUseInCustomFamilies => true;

    public IDtoConverter DtoConverter { get; } = new DtoDefaultConverter<byte[]>();

    public IDataField CreateField()
    {
        // Array.Empty hands back a shared zero-length array, so new fields start empty rather than
        // null.
        return new DataField<byte[]>(Array.Empty<byte>());
    }
}
