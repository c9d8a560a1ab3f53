/*
 * Transform made of an origin and three basis vectors; it maps vectors and positions, and it can
 * be inverted, multiplied with another transform and translated.
 */
using Galmeria.Geometry.Objects;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface ITransform
	{
		/// <summary>
		/// Origin and all three basis vectors have setters, so an existing transform can be changed
		/// in place.
		/// </summary>
		Position3D Origin { get; set; }
		Vector3D OfVector(Vector3D vector);
		Position3D OfPosition(Position3D position);
		ITransform Inverse();
		ITransform Multiply(ITransform transform);
		ITransform Translate(Vector3D vector);
		Vector3D BasisX { get; set; }
		Vector3D BasisY { get; set; }
		Vector3D BasisZ { get; set; }
	}
}
