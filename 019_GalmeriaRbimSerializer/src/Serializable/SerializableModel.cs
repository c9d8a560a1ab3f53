/*
 * Root of the serialized model, holding a building, the graphics and a material list, stamped with
 * a model id and a version.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Galmeria.RBimExchangerCommon.Interfaces;

namespace Galmeria.RbimSerializer.Serializable
{
	public sealed class SerializableModel : IVersionModel
	{
		#region Public Properties

		public static string SessionModelId => "RbimModel";
		
		public static int SessionModelVersionId => 1;

		public string ModelId { get; set; }
		public int VersionId { get; set; }
		
		/// <summary>
		/// Required.Always makes Newtonsoft fail deserialization when Materials is missing or null
		/// in the JSON. The empty list is what newly built models start with.
		/// </summary>
		[JsonProperty(Required = Required.Always)] 
		public List<SerializableMaterial> Materials { get; set; } = new List<SerializableMaterial>();
        
		public SerializableBuilding Building { get; }
		public List<SerializableGraphic>  Graphics { get; }

		#endregion

		#region Constructor

		/// <summary>
		/// Stamps new models with SessionModelId and SessionModelVersionId, while the
		/// JsonConstructor overload below takes both values from the JSON.
		/// </summary>
		public SerializableModel(
			SerializableBuilding building,
			List<SerializableGraphic> graphics)
			: this(SessionModelId, SessionModelVersionId, building, graphics)
		{
		}

		[JsonConstructor]
		public SerializableModel(string modelId, int versionId, SerializableBuilding building, List<SerializableGraphic> graphics)
		{
			Guard.ThrowIf.Argument.IsNull(modelId, nameof(modelId));
			Guard.ThrowIf.Argument.IsNull(building, nameof(building));
			Guard.ThrowIf.Argument.IsNull(graphics, nameof(graphics));

			ModelId = modelId;
			VersionId = versionId;
			Building = building;
			Graphics = graphics;
		}

		#endregion
	}
}
