/*
 * Highlight colour categories as an enum. EnumAttribute pairs each value with a Russian label
 * meaning erroneous, connected, main, friendly and highlighted objects. The attribute arguments
 * alternate value then label, so a new member needs both.
 */
#region Using directives

using System.Windows;
using System.Windows.Forms;
using Galmeria.Reflection;
using Galmeria.Studio.Settings;

#endregion

namespace Galmeria.Settings
{
    [EnumAttribute(ColorTypes.RED_ERR_OBJS, "Ошибочные объекты",
                   ColorTypes.GREEN_OBJS, "Подключенные объекты",
                   ColorTypes.MAIN_OBJS, "Основной объект",
                   ColorTypes.FRIEND_OBJS, "Дружественные объекты",
                   ColorTypes.ET_MODEL_HL_OBJECTS, "Подсвечиваемые объекты")]
    public enum ColorTypes
    {
        RED_ERR_OBJS,
        GREEN_OBJS,
        MAIN_OBJS,
        FRIEND_OBJS,
        ET_MODEL_HL_OBJECTS
    }
}
