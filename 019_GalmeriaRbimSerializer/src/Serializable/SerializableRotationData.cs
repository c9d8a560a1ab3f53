/*
 * Stores three basis vectors for an element's rotation exactly as passed. Unlike the other
 * serializable types, its constructor runs no argument checks.
 */
using Galmeria.Geometry.Objects;

namespace Galmeria.RbimSerializer.Serializable
{
	public sealed class SerializableRotationData
	{
		#region Public Properties

		public Vector3D BasisX { get; }
		public Vector3D BasisY { get; }
		public Vector3D BasisZ { get; }
		#endregion
		
		#region Constructor

		public SerializableRotationData(
			Vector3D basisX,
		    Vector3D basisY,
		    Vector3D basisZ)
		{
			BasisX = basisX;
			BasisY = basisY;
			BasisZ = basisZ;
		}
		#endregion
	}
}
