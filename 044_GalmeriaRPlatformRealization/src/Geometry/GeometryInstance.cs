/*
 * Wraps a host geometry instance and returns its geometry in either instance coordinates or symbol
 * coordinates. Both getters return null when the instance transform is not conformal, and also
 * when the host returns no geometry. Otherwise the host geometry element is wrapped so it can be
 * enumerated as platform objects.
 */
using System;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class GeometryInstance:GeometryObject, IGeometryInstance
    {
        private Autodesk.Revit.DB.GeometryInstance RevitGeometryInstance { get; }

        public GeometryInstance(Autodesk.Revit.DB.GeometryInstance revitGeometryInstance) 
                                                            : base(revitGeometryInstance)
        {
            if (revitGeometryInstance == null) throw new ArgumentNullException(nameof(revitGeometryInstance));
            RevitGeometryInstance = revitGeometryInstance;
        }

        public IGeometryElement GetInstanceGeometry()
        {
                // A non-conformal transform, such as non-uniform scaling, returns null before the
                // host geometry is even requested.
                return !RevitGeometryInstance.Transform.IsConformal ? null :
                                     NewGeometryElement(RevitGeometryInstance.GetInstanceGeometry());
        }

        public IGeometryElement GetSymbolGeometry()
        {
            return !RevitGeometryInstance.Transform.IsConformal ? null :
                                  NewGeometryElement(RevitGeometryInstance.GetSymbolGeometry());
        }

        private IGeometryElement NewGeometryElement(Autodesk.Revit.DB.GeometryElement instanceGeometry)
        {
            return instanceGeometry == null ? null : 
                                              new GeometryElement(instanceGeometry);
        }
    }
}
