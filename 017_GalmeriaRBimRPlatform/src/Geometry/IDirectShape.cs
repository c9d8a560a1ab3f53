/*
 * Element whose geometry is given directly: objects are appended to or replace its current shape,
 * or the shape is taken from a tessellated shape builder.
 */
using System;
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IDirectShape : IRevitElement, IEquatable<IRevitElement>
	{
		void AppendShape(IReadOnlyList<IGeometryObject> geometryObjects);
		void SetShape(IReadOnlyList<IGeometryObject> geometryObjects);
		/// <summary>
		/// The factory goes along with the builder because the builder's GetGeometricalObjects
		/// needs an IGeometryObjectFactory.
		/// </summary>
		void SetShape(ITessellatedShapeBuilder shapeBuilder, IGeometryObjectFactory geometryObjectFactory);
	}
}
