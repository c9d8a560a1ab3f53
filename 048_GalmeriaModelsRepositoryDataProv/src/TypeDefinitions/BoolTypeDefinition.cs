/*
 * Describes bool as a field type. It needs no dedicated converter and uses the generic default
 * converter for bool, and custom families may use it.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using System;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class BoolTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(bool);

    public string LocalizedName { get; } = Resources.Strings.Bool;

    public TypeDefinitionId TypeDefinitionId { get; } =
        new TypeDefinitionId(new Guid("BDD45863-4212-4F1E-B254-83652B03ED25"));

    public bool CanUseInCustomFamilies => true;

    public IDtoConverter DtoConverter { get; } = new DtoDefaultConverter<bool>();

    public IDataField CreateField()
    {
        // New fields start as false, the CLR default for bool.
        return new DataField<bool>(false);
    }
}
