using Galmeria.RbimSerializer.Serializable;

namespace Galmeria.RbimSerializer.Interfaces
{
	/// <summary>
	/// Turns the export model into its versioned JSON text and back (ModelFormatter).
	/// </summary>
	public interface IModelFormatter
	{
		string Serialize(SerializableModel model);

		SerializableModel Deserialize(string json);
	}
}
