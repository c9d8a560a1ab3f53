/*
 * Wraps the vertex list of one triangle. The constructor rejects a null or empty list through
 * IsNullOrEmpty but does not check how many vertices there are.
 */
using System.Collections.Generic;
using Galmeria.Geometry.Objects;

namespace Galmeria.RbimSerializer.Serializable
{
	public sealed class SerializableMeshTriangle
	{
		#region Public Properties

		public List<Point3D> Vertices { get; }
		#endregion
		
		#region Constructor

		public SerializableMeshTriangle(List<Point3D> vertices)
		{
			Guard.ThrowIf.Argument.IsNullOrEmpty(vertices, nameof(vertices));
			
			Vertices = vertices;
		}
		#endregion
	}
}
