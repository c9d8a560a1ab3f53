/*
 * Joins a sequence of curves into one curve loop.
 */
using System.Collections.Generic;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface ICurveLoopFactory
	{
		ICurveLoop Create(IEnumerable<ICurve> curves);
	}
}
