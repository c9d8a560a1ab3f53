/*
 * Exposes an optional DateTime to the data provider by wrapping it in NullableWrapperOfStruct. The
 * wrapper's converter is composed with the generic DateTime converter.
 */
using System;
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class NullableDateTimeTypeDefinition : ITypeDefinition
{
    /// <summary>
    /// ValueType is the wrapper type, not DateTime or DateTime?, so values must arrive already
    /// wrapped.
    /// </summary>
    public Type ValueType { get; } = typeof(NullableWrapperOfStruct<DateTime>);

    public string LocalizedName { get; } = Strings.NullableDateTime;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("93C9561E-FB5A-457F-9EE6-987C69C06204"));

    public IDtoConverter DtoConverter { get; } = new DtoNullableWrapperOfStructConverter<DateTime, DateTime>(new DtoDefaultConverter<DateTime>());

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // A new field holds a wrapper around null, meaning no date, rather than DateTime.MinValue.
        return new DataField<NullableWrapperOfStruct<DateTime>>(new NullableWrapperOfStruct<DateTime>(null));
    }
}
