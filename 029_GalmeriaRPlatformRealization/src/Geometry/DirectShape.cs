using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.General;
using Galmeria.Extensions;
using Argument = Guard.ThrowIf.Argument;
using RevitDirectShape = Autodesk.Revit.DB.DirectShape;
using RevitGeometryObject = Autodesk.Revit.DB.GeometryObject;

namespace Galmeria.RPlatform.Realization.Geometry
{
    /// <summary>
    ///     Прокси для Revit DirectShape
    /// </summary>
    internal sealed class DirectShape : RevitElement, IDirectShape
    {
        /// <summary>
        ///     Конструктор прокси
        /// </summary>
        /// <param name="revitShape">Прокси для Revit DirectShape</param>
        public DirectShape(RevitDirectShape revitShape) : base(revitShape)
        {
            RevitShape = revitShape;
        }

        /// <summary>
        ///     Прокси для Revit DirectShape
        /// </summary>
        private RevitDirectShape RevitShape { get; }

        /// <summary>
        /// Only wrappers derived from GeometryObject reach Revit; any other IGeometryObject
        /// implementation is dropped from the list passed on.
        /// </summary>
        public void AppendShape(IReadOnlyList<IGeometryObject> geometryObjects)
        {
            Argument.IsNull(geometryObjects, nameof(geometryObjects));
            DoAction(objects => { RevitShape.AppendShape(objects); }, geometryObjects);
        }

        public void SetShape(IReadOnlyList<IGeometryObject> geometryObjects)
        {
            Argument.IsNull(geometryObjects, nameof(geometryObjects));
            DoAction(objects => { RevitShape.SetShape(objects); }, geometryObjects);
        }

        /// <summary>
        /// The builder turns its tessellated data into geometry objects through the given factory,
        /// and the result replaces the current shape.
        /// </summary>
        public void SetShape(ITessellatedShapeBuilder shapeBuilder, IGeometryObjectFactory geometryObjectFactory)
        {
            Argument.IsNull(shapeBuilder, nameof(shapeBuilder));
            SetShape(shapeBuilder.GetGeometricalObjects(geometryObjectFactory).ToList());
        }

        /// <summary>
        /// Unwraps each proxy to its Revit object and hands the whole unwrapped list to the action.
        /// Exceptions from the action reach the caller. With an empty
        /// input the action is not invoked at all.
        /// </summary>
        private void DoAction(Action<IList<RevitGeometryObject>> action, IReadOnlyList<IGeometryObject> geometryObjects)
        {
            var revitObjects = geometryObjects.OfType<GeometryObject>().Select(o => o.RevitObject).ToList();
            if (revitObjects.Count > 0)
            {
                action.Invoke(revitObjects);
            }
        }
    }
}
