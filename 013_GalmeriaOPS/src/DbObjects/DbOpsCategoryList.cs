/*
 * Category path constants for device data types, written as verbatim strings so each backslash
 * stays literal; DbOpsShortCircuitProtectionDevice uses OpsCommonDevice as its category.
 */
namespace Galmeria.OPS.DbObjects
{
    public static class DbOpsCategoryList
    {
        public const string OpsCommonDevice = @"Устройства\Общие";
        public const string OpsGuardAlarm = @"Устройства\Охранная сигнализация";
        public const string OpsFireAlarm = @"Устройства\Пожарная сигнализация";
        public const string OpsSoundAlarm = @"Устройства\Оповещение";
        public const string OpsVideoDevice = @"Устройства\Видеонаблюдение";
        public const string OpsControlDevice = @"Устройства\СКУД";
    }
}
