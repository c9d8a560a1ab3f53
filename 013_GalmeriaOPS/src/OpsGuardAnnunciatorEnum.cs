/*
 * Guard annunciator kinds, from ohmic and magnet-contact through optoelectronic and radio-wave to
 * hand and foot alarm types, each paired with Russian text. All twenty members have explicit
 * values from 1 to 20, and each has exactly one attribute entry. Reordering members or attribute
 * pairs therefore changes no number.
 */
using System;
using Galmeria.Reflection;

namespace Galmeria.OPS
{
    // The attribute lists Other last, even though its value, 1, is the lowest.
    [Galmeria.Reflection.Enum(
        OpsGuardAnnunciatorEnum.Ohmic, "Омический",
        OpsGuardAnnunciatorEnum.Magnet, "Магнитоконтактный",
        OpsGuardAnnunciatorEnum.EndWay, "Путевой конечный",
        OpsGuardAnnunciatorEnum.Kick, "Ударно-контактный",
        OpsGuardAnnunciatorEnum.Piezoelectric, "Пьезоэлектрический",
        OpsGuardAnnunciatorEnum.Capacitive, "Емкостной",
        OpsGuardAnnunciatorEnum.Sound, "Звуковой",
        OpsGuardAnnunciatorEnum.Ultrasonic, "Ультразвуковой",
        OpsGuardAnnunciatorEnum.OptoelectronicActiveOneBlock, "Оптико-электронный активный одноблочный",
        OpsGuardAnnunciatorEnum.OptoelectronicActiveTwoBlock, "Оптико-электронный активный двублочный",
        OpsGuardAnnunciatorEnum.OptoelectronicPassiveVolumetric, "Оптико-электронный пассивный объемный",
        OpsGuardAnnunciatorEnum.OptoelectronicPassiveSuperficial, "Оптико-электронный пассивный поверхностный",
        OpsGuardAnnunciatorEnum.OptoelectronicPassiveLinear, "Оптико-электронный пассивный линейный",
        OpsGuardAnnunciatorEnum.Combined, "Комбинированный",
        OpsGuardAnnunciatorEnum.RadioOneBlock, "Радиоволновой одноблочный",
        OpsGuardAnnunciatorEnum.RadioTwoBlock, "Радиоволновой двублочный",
        OpsGuardAnnunciatorEnum.AlarmHand, "Тревожной сигнализации (ручной)",
        OpsGuardAnnunciatorEnum.AlarmFoot, "Тревожной сигнализации (ножной)",
        OpsGuardAnnunciatorEnum.Electrocontact, "Электроконтактный",
        OpsGuardAnnunciatorEnum.Other, "Другой")]
    public enum OpsGuardAnnunciatorEnum
    {
        // Numbering starts at 1, so a default 0 matches no member; Electrocontact is the highest
        // at 20, so the next new kind would take 21.
        Other = 1,
        Ohmic = 2,
        Magnet = 3,
        EndWay = 4,
        Kick = 5,
        Piezoelectric = 6,
        Capacitive = 7,
        Sound = 8,
        Ultrasonic = 9,
        OptoelectronicActiveOneBlock = 10,
        OptoelectronicActiveTwoBlock = 11,
        OptoelectronicPassiveVolumetric = 12,
        OptoelectronicPassiveSuperficial = 13,
        OptoelectronicPassiveLinear = 14,
        Combined = 15,
        RadioOneBlock = 16,
        RadioTwoBlock = 17,
        AlarmHand = 18,
        AlarmFoot = 19,
        Electrocontact = 20,
    }
}
