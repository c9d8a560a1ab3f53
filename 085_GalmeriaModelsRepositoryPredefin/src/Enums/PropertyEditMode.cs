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

        // The names the basic-data facades (077) declare their properties with: None keeps a
        // property out of sight like Hidden; every other one is a visible mode of its own.
        None = Hidden,
        Readonly = ReadOnly,
        OwnerObject = 0b1_00000 | Visible,
        Dynamic = 0b10_00000 | Visible,
        Expression = 0b100_00000 | Visible,
        Static = 0b1000_00000 | Visible,
        EditableWithMultipleEditing = 0b10000_00000 | Visible,
        EditableChangeEachTime = 0b100000_00000 | Visible,
        ImportOnly = 0b1000000_00000 | Visible,
        NameReader = 0b10000000_00000 | Visible,
        DocumentDefaultValueDefiner = 0b100000000_00000 | Visible,
        // The mode of the properties a user adds to a custom family (084).
        Exact = 0b1000000000_00000 | Visible,
    }
}
