using Galmeria.RBim.RPlatform.Exceptions;
using Galmeria.RBim.RPlatform.Geometry;
using Guard;
using System;
using System.Linq;

using Galmeria.RPlatform.Realization.General;

namespace Galmeria.RPlatform.Realization.Geometry
{
    /// <summary>
    /// Представляет средства построения тесселированного объекта.
    /// </summary>
    public sealed class TessellatedShapeBuilder : ITessellatedShapeBuilder
    {
        /// <summary>
        /// Faces are collected between OpenConnectedFaceSet and CloseConnectedFaceSet, then Build
        /// is called; GetGeometricalObjects reads the result of that build.
        /// </summary>
        private Autodesk.Revit.DB.TessellatedShapeBuilder RevitTessellatedShapeBuilder { get; }

        public TessellatedShapeBuilder()
        {
            RevitTessellatedShapeBuilder = new Autodesk.Revit.DB.TessellatedShapeBuilder();
        }

        /// <summary>
        /// Добавляет грань в данный поток построения.
        /// </summary>
        /// <param name="face">Грань.</param>
        public void AddFace(ITessellatedFace face)
        {
            Guard.ThrowIf.Argument.IsNull(face, nameof(face));

            RevitTessellatedShapeBuilder.AddFace(((TessellatedFace)face).RevitTessellatedFace);
        }

        /// <summary>
        /// Маркирует начало поверхности.
        /// </summary>
        /// <param name="isSolid">Является ли поверхность замкнутой.</param>
        public void OpenConnectedFaceSet(bool isSolid)
        {
            RevitTessellatedShapeBuilder.OpenConnectedFaceSet(isSolid);
        }

        /// <summary>
        /// Маркирует завершение поверхности.
        /// </summary>
        public void CloseConnectedFaceSet()
        {
            RevitTessellatedShapeBuilder.CloseConnectedFaceSet();
        }

        /// <summary>
        /// Осуществляет построение объекта.
        /// </summary>
        /// <exception cref="GalmeriaInvalidOperationException">В случае если не получается произвести построение объекта.</exception>
        public void Build()
        {
            try
            {
                RevitTessellatedShapeBuilder.Build();
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException ex)
            {
                // Only the message is kept; the Revit exception is not passed on as the inner
                // exception.
                throw new GalmeriaInvalidOperationException(ex.Message);
            }
        }

        /// <summary>
        /// Очищает сконструированный объект.
        /// </summary>
        public void Clear()
        {
            RevitTessellatedShapeBuilder.Clear();
        }

        /// <summary>
        /// Геометрические объекты сконструированной фигуры.
        /// </summary>
        /// <param name="geometryObjectFactory">Фабрика геометрических объектов.</param>
        public System.Collections.Generic.IEnumerable<IGeometryObject> GetGeometricalObjects(IGeometryObjectFactory geometryObjectFactory)
        {
            Guard.ThrowIf.Argument.IsNull(geometryObjectFactory, nameof(geometryObjectFactory));

            var geometryObjects = RevitTessellatedShapeBuilder.GetBuildResult().GetGeometricalObjects();
            // The query is deferred, so the factory runs on each enumeration rather than once at
            // this call.
            var result = geometryObjects.Select(o => geometryObjectFactory.Get(new GeometryObject(o)));
            return result;
        }
    }
}
