/*
 * Marks an object that carries a read-write CwColor for its record.
 */
namespace Galmeria.Utils
{
	public interface IRecordColor
	{
		CwColor RecordColor { get; set; }
	}
}
