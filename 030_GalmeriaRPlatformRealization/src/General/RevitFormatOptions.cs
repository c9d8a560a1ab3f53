/*
 * Wraps a Revit FormatOptions object and passes every read and write straight through to it, so
 * changes made here change that object. Unit and symbol values cross between the interface's enums
 * and Revit's ForgeTypeId-based ids through the shared converter instances.
 */
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General;

internal sealed class RevitFormatOptions : IRevitFormatOptions
{
    public RevitFormatOptions(Autodesk.Revit.DB.FormatOptions formatOptions)
    {
        // The argument is stored without a null check, so a null only fails at the first property
        // access.
        FormatOptions = formatOptions;
    }

    internal Autodesk.Revit.DB.FormatOptions FormatOptions { get; }

    #region IRevitFormatOptions Members

    public bool UseDefault
    {
        get { return FormatOptions.UseDefault; }
        set { FormatOptions.UseDefault = value; }
    }

    public RevitRoundingMethod RoundingMethod
    {
        get { return FormatOptions.RoundingMethod; }
        set { FormatOptions.RoundingMethod = value; }
    }

    public double Accuracy
    {
        get { return FormatOptions.Accuracy; }
        set { FormatOptions.Accuracy = value; }
    }

    public RevitDisplayUnitType DisplayUnits
    {
        // The getter reads Revit's unit id and maps it back to the interface enum; the setter does
        // the reverse.
        get { return RevitDisplayUnitTypeConverter.Instance.ToRevitDisplayUnitType(FormatOptions.GetUnitTypeId()); }
        set { FormatOptions.SetUnitTypeId(RevitDisplayUnitTypeConverter.Instance.ToUnitTypeId(value)); }
    }

    public RevitUnitSymbolType UnitSymbolType
    {
        get { return RevitUnitSymbolTypeConverter.Instance.ToRevitUnitSymbolType(FormatOptions.GetSymbolTypeId()); }
        set { FormatOptions.SetSymbolTypeId(RevitUnitSymbolTypeConverter.Instance.ToSymbolTypeId(value)); }
    }

    #endregion
}
