/*
 * Kinds of stored value; None is the zero default.
 */
namespace Galmeria.RBim.RPlatform.General
{
	public enum StorageType
	{
		None,
		Integer,
		Double,
		String,
		ElementId
	}
}
