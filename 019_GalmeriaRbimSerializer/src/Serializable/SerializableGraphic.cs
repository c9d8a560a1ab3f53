/*
 * Holds a triangle mesh under an integer id, and the constructor checks the mesh with
 * IsNullOrEmpty. MaterialId is optional in the JSON and stays 0 when it is absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Galmeria.RbimSerializer.Serializable
{
	public sealed class SerializableGraphic
	{
		#region Public Properties

		public int Id { get; }
		public List<SerializableMeshTriangle> Mesh { get; }
		
		[JsonProperty(Required = Required.Default)]
		public int MaterialId { get; set; }
		#endregion

		#region Constructor

		public SerializableGraphic(
			int id,
		    List<SerializableMeshTriangle> mesh)
		{
			Guard.ThrowIf.Argument.IsNullOrEmpty(mesh, nameof(mesh));

			Id = id;
			Mesh = mesh;
		}
		#endregion
	}	
}
