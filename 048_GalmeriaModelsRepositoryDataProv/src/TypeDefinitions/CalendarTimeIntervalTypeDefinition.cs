/*
 * Describes CalendarTimeInterval as a field type with its localized name, fixed identifier and
 * dedicated DTO converter. Its factory creates fields that start at CalendarTimeInterval.Default,
 * and custom families may use it.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Common;
using System;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class CalendarTimeIntervalTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(CalendarTimeInterval);

    public string LocalizedName { get; } = Resources.Strings.CalendarTimeInterval;

    /// <summary>
    /// Whether braced or bare, a Guid literal parses to the same value.
    /// </summary>
    public TypeDefinitionId TypeDefinitionId { get; } =
        new TypeDefinitionId(new Guid("{BFEBB7E9-CED6-49ba-9506-BBD6103FA77D}"));

    public bool CanUseInCustomFamilies => true;

    public IDtoConverter DtoConverter { get; } = new DtoCalendarTimeIntervalConverter();

    public IDataField CreateField()
    {
        return new DataField<CalendarTimeInterval>(CalendarTimeInterval.Default);
    }
}
