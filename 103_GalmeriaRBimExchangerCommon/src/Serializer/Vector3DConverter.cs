using System;
using Galmeria.Geometry.Objects;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Galmeria.RBimExchangerCommon.Serializer
{
	/// <summary>
	/// Writes a <see cref="Vector3D" /> as {"X":..,"Y":..,"Z":..}; it has no setters, so reading goes through the constructor.
	/// </summary>
	public sealed class Vector3DConverter : JsonConverter<Vector3D>
	{
		public override void WriteJson(JsonWriter writer, Vector3D value, JsonSerializer serializer)
		{
			new JObject { ["X"] = value.X, ["Y"] = value.Y, ["Z"] = value.Z }.WriteTo(writer);
		}

		public override Vector3D ReadJson(JsonReader reader, Type objectType, Vector3D existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			var json = JObject.Load(reader);
			return new Vector3D((double)json["X"], (double)json["Y"], (double)json["Z"]);
		}
	}
}
