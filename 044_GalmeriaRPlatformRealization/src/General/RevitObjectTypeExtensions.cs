/*
 * Converts the platform's selection object-type enum to Revit's ObjectType, mapping each of its
 * six listed members to the Revit member of the same name.
 */
using System;
using Galmeria.RBim.RPlatform.General;
using Autodesk.Revit.UI.Selection;

namespace Galmeria.RPlatform.Realization.General
{
    internal static class RevitObjectTypeExtensions
    {
        public static ObjectType GetRevitObjectType(this RevitObjectType objectType)
        {
            switch (objectType)
            {
                case RevitObjectType.Nothing:
                    return ObjectType.Nothing;

                case RevitObjectType.Element:
                    return ObjectType.Element;

                case RevitObjectType.PointOnElement:
                    return ObjectType.PointOnElement;

                case RevitObjectType.Edge:
                    return ObjectType.Edge;

                case RevitObjectType.Face:
                    return ObjectType.Face;

                case RevitObjectType.LinkedElement:
                    return ObjectType.LinkedElement;

                // Any other value, such as an integer cast to the enum, throws
                // ArgumentOutOfRangeException naming the argument and value.
                default:
                    throw new ArgumentOutOfRangeException(nameof(objectType), objectType, null);
            }
        }
    }
}
