/*
 * Wire size entry with a size as text, a diameter, an ampacity, and an in-use flag.
 */
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Electricity;

namespace Galmeria.RBim.RPlatform.Types.Electricity
{
	public interface IWireSize
	{
		string Size { get; }
		Distance Diameter { get; }
		Current Ampacity { get; }
		bool InUse { get; }
	}
}
