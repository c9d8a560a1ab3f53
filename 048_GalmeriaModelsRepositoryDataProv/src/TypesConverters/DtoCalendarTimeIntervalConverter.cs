/*
 * Stores a calendar time interval as a number of months and rebuilds it through
 * CalendarTimeInterval.CreateOrThrow.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoCalendarTimeIntervalConverter : DtoConverter<CalendarTimeInterval, int>
    {
        public override int ToDto(CalendarTimeInterval objInstance)
        {
            // The DTO is an int, so the interval is kept in whole months.
            return ValueObjectsAccess.Month.ValueInMonth(objInstance.Month);
        }

        public override CalendarTimeInterval FromDto(int dtoObject)
        {
            return CalendarTimeInterval.CreateOrThrow(ValueObjectsAccess.Month.FromMonth(dtoObject));
        }
    }
}
