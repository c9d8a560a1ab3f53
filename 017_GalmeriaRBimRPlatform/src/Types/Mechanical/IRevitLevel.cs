/*
 * Level element that exposes its elevation as a Coordinate.
 */
using Galmeria.RBim.RPlatform.General;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RBim.RPlatform.Types.Mechanical
{
	public interface IRevitLevel : IRevitElement
	{
		Coordinate Elevation { get; }
	}
}
