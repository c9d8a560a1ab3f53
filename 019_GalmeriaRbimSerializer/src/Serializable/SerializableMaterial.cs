/*
 * Pairs an integer material id with its colour data. The colour data must not be null, and the id
 * is stored as given.
 */
namespace Galmeria.RbimSerializer.Serializable
{
	public sealed class SerializableMaterial
	{
		#region Constructor
		
		public SerializableMaterial(int materialId, SerializableColorData colorData)
		{
			Guard.ThrowIf.Argument.IsNull(colorData, nameof(colorData));
			
			ColorData = colorData;
			MaterialId = materialId;
		}
		#endregion

		#region Public Properties
		
		public int MaterialId { get; }
		public SerializableColorData ColorData { get; }
		#endregion
	}
}
