using System;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    /// <summary>
    /// Host classes that callers filter elements by.
    /// </summary>
    internal sealed class ElementTypeObjects : IElementTypeObjects
    {
        public Type FabricationPart => typeof(Autodesk.Revit.DB.FabricationPart);
        public Type CeilingAndFloor => typeof(Autodesk.Revit.DB.CeilingAndFloor);
    }
}
