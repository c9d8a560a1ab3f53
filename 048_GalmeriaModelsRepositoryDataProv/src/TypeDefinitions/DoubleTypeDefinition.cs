/*
 * Describes double as a field type. Values go through the generic default converter, and custom
 * families may use it.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using System;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class DoubleTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(double);

    public string LocalizedName { get; } = Resources.Strings.Double;

    public TypeDefinitionId TypeDefinitionId { get; } =
        new TypeDefinitionId(new Guid("D184B93A-7C4F-4AAE-922F-73211ABD3622"));

    public bool CanUseInCustomFamilies => true;

    public IDtoConverter DtoConverter { get; } = new DtoDefaultConverter<double>();

    public IDataField CreateField()
    {
        // Fresh fields start at 0.0.
        return new DataField<double>(0.0);
    }
}
