/*
 * Sketch plane element that gives a reference to its plane.
 */
using System;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IRevitSketchPlane : IRevitElement, IEquatable<IRevitElement>
	{
		IElementReference GetPlaneReference();
	}
}
