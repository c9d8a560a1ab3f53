using System;
using Galmeria.Geometry.Objects;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Galmeria.RBimExchangerCommon.Serializer
{
	/// <summary>
	/// Writes a <see cref="Point3D" /> as {"X":..,"Y":..,"Z":..}; its fields are read-only, so reading goes through the constructor.
	/// </summary>
	public sealed class Point3DConverter : JsonConverter<Point3D>
	{
		public override void WriteJson(JsonWriter writer, Point3D value, JsonSerializer serializer)
		{
			new JObject { ["X"] = value.X, ["Y"] = value.Y, ["Z"] = value.Z }.WriteTo(writer);
		}

		public override Point3D ReadJson(JsonReader reader, Type objectType, Point3D existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			var json = JObject.Load(reader);
			return new Point3D((double)json["X"], (double)json["Y"], (double)json["Z"]);
		}
	}
}
