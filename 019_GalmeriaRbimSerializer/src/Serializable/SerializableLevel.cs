/*
 * Describes one level of a building by its id, name and elevation in millimetres, together with
 * two lists: graphic elements and spatial elements. All of these are fixed at construction.
 */
using Galmeria.Geometry.Objects;
using System.Collections.Generic;

namespace Galmeria.RbimSerializer.Serializable
{
	public sealed class SerializableLevel
	{
		#region Public Properties

		public string Id { get; }
		public string Name { get; }
		public List<SerializableGraphicElement> Elements { get; }
		public List<SerializableSpatialElement> SpatialElements { get; }
		public double ElevationInMm { get; }
		#endregion

		#region Constructor

		public SerializableLevel(
			string id,
		    string name,
		    List<SerializableGraphicElement> elements,
		    List<SerializableSpatialElement> spatialElements,
		    double elevationInMm)
		{
			// Every reference argument is null-checked, but elevationInMm has no check, so zero
			// and negative elevations are accepted.
			Guard.ThrowIf.Argument.IsNull(id, nameof(id));
			Guard.ThrowIf.Argument.IsNull(name, nameof(name));
			Guard.ThrowIf.Argument.IsNull(elements, nameof(elements));
			Guard.ThrowIf.Argument.IsNull(spatialElements, nameof(spatialElements));
			
			Id = id;
			Name = name;
			Elements = elements;
			SpatialElements = spatialElements;
			ElevationInMm = elevationInMm;
		}
		#endregion
	}
}
