using System;

namespace Galmeria.ModelsRepository.PredefinedFamilies.Enums
{
    /// <summary>
    /// Every non-hidden mode sets the Visible bit, so Editable combines as 0b11101.
    /// </summary>
    [Flags]
    public enum PropertyEditMode
    {
        Hidden = 0b00000,
        Visible = 0b00001,
        ReadOnly = 0b00011,
        EditableAsConstant = 0b00101,
        EditableAsFormula = 0b01001,
        Discardable = 0b10001,
        Editable = Discardable | EditableAsFormula | EditableAsConstant,
    }
}
