/*
 * Reference plane element that exposes its element reference.
 */
using System;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IRevitReferencePlane : IRevitElement, IEquatable<IRevitElement>
	{
		IElementReference Reference { get; }
	}
}
