/*
 * Converts the platform structural type to Revit's StructuralType by naming each member
 * explicitly, so the two enums need not share numeric values.
 */
using System;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal static class RevitStructuralTypeExtensions
    {
        public static Autodesk.Revit.DB.Structure.StructuralType GetRevitStructuralType(
            this RevitStructuralType structuralType)
        {
            // Each case maps a member to the Revit member of the same name.
            switch (structuralType)
            {
                case RevitStructuralType.Beam:
                    return Autodesk.Revit.DB.Structure.StructuralType.Beam;
                case RevitStructuralType.Brace:
                    return Autodesk.Revit.DB.Structure.StructuralType.Brace;
                case RevitStructuralType.Footing:
                    return Autodesk.Revit.DB.Structure.StructuralType.Footing;
                case RevitStructuralType.Column:
                    return Autodesk.Revit.DB.Structure.StructuralType.Column;
                case RevitStructuralType.NonStructural:
                    return Autodesk.Revit.DB.Structure.StructuralType.NonStructural;
                case RevitStructuralType.UnknownFraming:
                    return Autodesk.Revit.DB.Structure.StructuralType.UnknownFraming;
                default:
                    // Any value outside the six mapped members throws, such as
                    // (RevitStructuralType)99 or a platform enum member that has no case here.
                    throw new ArgumentOutOfRangeException(nameof(structuralType), structuralType, null);
            }
        }
    }
}
