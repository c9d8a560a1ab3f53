/*
 * Contracts for database device objects: a device-type getter, a list of slot links for control
 * devices, and an address kind with a used address count, plus reserve power supply kinds.
 */
using System;
using System.Collections.Generic;
using Galmeria.Data;
using Galmeria.Reflection;

namespace Galmeria.OPS.DbObjects
{
    /// <summary>
    /// Интерфейс для реализации свойства: "На одном АЛС или ИЛС"
    /// </summary>
    public interface IDeviceType
    {
        DbOpsDeviceType DeviceType { get; }
    }

    /// <summary>
    /// Here the attribute is bare and each member's text comes from its own EnumValue; the values
    /// are explicit, 0 to 2.
    /// </summary>
    [Galmeria.Reflection.Enum]
    public enum DbOpsReservePowerSupplyType
    {
        [EnumValue("Резервированный источник питания")]
        ReservePower = 0,
        [EnumValue("Источник бесперебойного питания")]
        UninterruptedPower = 1,
        [EnumValue("Сеть")]
        Net = 2
    }

    public interface IDbControlDevice
    {
        List<DbOpsLink> DbSlotSockets { get; }
    }

    public interface IAddressDevice
    {
        OpsAddressAnnunciatorTypeEnum AddressType { get; }
        int UsedAddressCount { get; }
    }

}
