/*
 * Wraps a Revit geometry instance and returns its geometry as GeometryElement proxies, either as
 * placed by the instance or in the family symbol's own coordinates. Both getters return null in
 * two cases: the transform is not conformal, or Revit returns no geometry. Callers must handle
 * null.
 */
using Galmeria.RBim.RPlatform.Geometry;
using Argument = Guard.ThrowIf.Argument;
using RevitGeometryInstance = Autodesk.Revit.DB.GeometryInstance;
using RevitGeometryElement = Autodesk.Revit.DB.GeometryElement;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class GeometryInstance : GeometryObject, IGeometryInstance
    {
        public GeometryInstance(RevitGeometryInstance revitGeometryInstance)
            : base(revitGeometryInstance)
        {
            Argument.IsNull(revitGeometryInstance, nameof(revitGeometryInstance));
            RevitGeometryInstance = revitGeometryInstance;
        }

        /// <summary>
        ///     Прокси для Revit GeometryInstance
        /// </summary>
        private RevitGeometryInstance RevitGeometryInstance { get; }

        /// <summary>
        ///     Получить геометрию из экземпляра
        /// </summary>
        /// <returns>
        ///     Геометрия из экземпляра
        /// </returns>
        public IGeometryElement GetInstanceGeometry()
        {
            // This test runs before Revit is asked for geometry, so a non-conformal transform
            // gives null even when geometry exists. The symbol getter uses the same test.
            if (!RevitGeometryInstance.Transform.IsConformal)
                return null;
            return NewGeometryElement(RevitGeometryInstance.GetInstanceGeometry());
        }

        /// <summary>
        ///     Получить геометрию из символа семейства
        /// </summary>
        /// <returns>
        ///     Геометрия из символа семейства
        /// </returns>
        public IGeometryElement GetSymbolGeometry()
        {
            if (!RevitGeometryInstance.Transform.IsConformal)
                return null;
            return NewGeometryElement(RevitGeometryInstance.GetSymbolGeometry());
        }

        private IGeometryElement NewGeometryElement(RevitGeometryElement instanceGeometry)
        {
            // Returns null in place of a proxy when Revit gives no element, because the
            // GeometryElement constructor rejects null.
            if (instanceGeometry == null)
                return null;
            return new GeometryElement(instanceGeometry);
        }
    }
}
