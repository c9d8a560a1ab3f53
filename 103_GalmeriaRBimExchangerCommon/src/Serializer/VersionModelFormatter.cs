using System.Collections.Generic;
using System.IO;
using Galmeria.RBimExchangerCommon.Interfaces;
using Newtonsoft.Json;

namespace Galmeria.RBimExchangerCommon.Serializer
{
	/// <summary>
	/// Writes a model as JSON stamped with the session model id and version, and reads back only
	/// JSON that carries the same id and version.
	/// </summary>
	public abstract class VersionModelFormatter<T> where T : class, IVersionModel
	{
		private readonly JsonSerializerSettings _settings;

		protected VersionModelFormatter(List<JsonConverter> converters)
		{
			Guard.ThrowIf.Argument.IsNull(converters, nameof(converters));

			_settings = new JsonSerializerSettings { Converters = converters };
		}

		protected abstract int SessionModelVersionId { get; }

		protected abstract string SessionModelId { get; }

		public string Serialize(T model)
		{
			Guard.ThrowIf.Argument.IsNull(model, nameof(model));

			model.ModelId = SessionModelId;
			model.VersionId = SessionModelVersionId;
			return JsonConvert.SerializeObject(model, _settings);
		}

		public T Deserialize(string json)
		{
			Guard.ThrowIf.Argument.IsNullOrEmpty(json, nameof(json));

			var model = JsonConvert.DeserializeObject<T>(json, _settings);
			if (model == null || model.ModelId != SessionModelId || model.VersionId != SessionModelVersionId)
				throw new InvalidDataException($"The data is not a {SessionModelId} model of version {SessionModelVersionId}.");

			return model;
		}
	}
}
