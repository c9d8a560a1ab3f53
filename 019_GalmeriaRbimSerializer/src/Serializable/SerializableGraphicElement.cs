using Galmeria.Geometry.Objects;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Galmeria.RbimSerializer.Serializable
{
	public sealed class SerializableGraphicElement
	{
		#region Public Properties

		public string Id { get; }
		public string Type { get; }
		public SerializableRotationData RotationData { get; }
		public Point3D InstallationPoint { get; }
		
		#region Obsolete

		/// <summary>
		/// GraphicId is kept only so older payloads still read; new data belongs in GraphicIds.
		/// </summary>
		[System.Obsolete]
		public int GraphicId { get; set; }
		#endregion
		
		/// <summary>
		/// GraphicIds may be absent in older JSON, in which case it stays an empty list;
		/// an explicit null is still rejected by Required.DisallowNull.
		/// </summary>
		[JsonProperty(Required = Required.DisallowNull)] 
		public List<int> GraphicIds { get; set; } = new List<int>();

		#endregion

		#region Constructor
		
		public SerializableGraphicElement(
			string id,
		    string type,
		    SerializableRotationData rotationData,
		    Point3D installationPoint)
		{
			Guard.ThrowIf.Argument.IsNull(id, nameof(id));
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));
			// Rotation is required, while InstallationPoint is not checked here.
			Guard.ThrowIf.Argument.IsNull(rotationData, nameof(rotationData));

			Id = id;
			Type = type;
			RotationData = rotationData;
			InstallationPoint = installationPoint;
		}
		#endregion
	}
}
