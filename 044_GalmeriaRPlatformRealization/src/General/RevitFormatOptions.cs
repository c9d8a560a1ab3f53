/*
 * Exposes a Revit FormatOptions object through the platform's format-options interface. Each
 * setting is read and written directly on the wrapped object, so changes show at once in the Revit
 * instance held by FormatOptions.
 */
using Galmeria.RBim.RPlatform.General;
using FormatOptions = Autodesk.Revit.DB.FormatOptions;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitFormatOptions : IRevitFormatOptions
    {
        public RevitFormatOptions(FormatOptions formatOptions)
        {
            FormatOptions = formatOptions;
        }


        internal FormatOptions FormatOptions { get; }


        public bool UseDefault
        {
            get { return FormatOptions.UseDefault; }

            set { FormatOptions.UseDefault = value; }
        }


        public RevitRoundingMethod RoundingMethod
        {
            // The enum conversions are plain numeric casts in both directions, so they hold only
            // while the platform enums keep the same underlying values as Revit's; an unmatched
            // value passes through unchecked.
            get { return (RevitRoundingMethod)FormatOptions.RoundingMethod; }

            set { FormatOptions.RoundingMethod = (Autodesk.Revit.DB.RoundingMethod)value; }
        }


        public double Accuracy
        {
            get { return FormatOptions.Accuracy; }

            set { FormatOptions.Accuracy = value; }
        }


        public RevitDisplayUnitType DisplayUnits
        {
            get { return (RevitDisplayUnitType)FormatOptions.DisplayUnits; }

            set { FormatOptions.DisplayUnits = (Autodesk.Revit.DB.DisplayUnitType)value; }
        }


        public RevitUnitSymbolType UnitSymbolType
        {
            get { return (RevitUnitSymbolType)FormatOptions.UnitSymbol; }

            set { FormatOptions.UnitSymbol = (Autodesk.Revit.DB.UnitSymbolType)value; }
        }
    }
}
