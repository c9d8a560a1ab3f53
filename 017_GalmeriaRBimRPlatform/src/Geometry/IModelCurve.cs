/*
 * Element that carries a geometric curve, reachable through GeometryCurve.
 */
using System;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IModelCurve : IRevitElement, IEquatable<IRevitElement>
	{
		ICurve GeometryCurve { get; }
	}
}
