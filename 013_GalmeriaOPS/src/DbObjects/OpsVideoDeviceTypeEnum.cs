/*
 * Video device kinds, each paired with Russian text by the Enum attribute; values follow
 * declaration order 0 to 4, with OTHER last as the user-defined type.
 */
using System;
using Galmeria.Reflection;
namespace Galmeria.OPS.DbObjects {
    [Galmeria.Reflection.Enum(
        OpsVideoDeviceTypeEnum.VIDEO_SPLITTER, "Видеоразветвитель",
        OpsVideoDeviceTypeEnum.QUADRATOR, "Квадратор",
        OpsVideoDeviceTypeEnum.MUX, "Мультиплексоры",
        OpsVideoDeviceTypeEnum.COMMUTATOR, "Коммутатор",
        OpsVideoDeviceTypeEnum.OTHER, "Пользовательский тип")]
    public enum OpsVideoDeviceTypeEnum {
        VIDEO_SPLITTER,
        QUADRATOR,
        MUX,
        COMMUTATOR,
        OTHER
    }
}
