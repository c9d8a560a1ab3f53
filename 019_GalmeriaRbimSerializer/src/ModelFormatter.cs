/*
 * Specializes the versioned formatter for SerializableModel by passing Newtonsoft converters for
 * Point3D and Vector3D to the base. It reports the model id and version from SerializableModel's
 * static values.
 */
using Galmeria.RbimSerializer.Interfaces;
using Galmeria.RbimSerializer.Serializable;
using Galmeria.RBimExchangerCommon.Serializer;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Galmeria.RbimSerializer
{
	public sealed class ModelFormatter : VersionModelFormatter<SerializableModel>, IModelFormatter
	{
		#region Constructor

		public ModelFormatter() : base(new List<JsonConverter>
		{
			new Point3DConverter(),
			new Vector3DConverter()
		})
		{

		}
		
		#endregion
		
		#region Protected Properties

		protected override int SessionModelVersionId
			=> SerializableModel.SessionModelVersionId;

		protected override string SessionModelId
			=> SerializableModel.SessionModelId;

		#endregion
	}
}
