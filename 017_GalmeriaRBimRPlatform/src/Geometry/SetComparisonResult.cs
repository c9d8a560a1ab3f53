/*
 * Flag results from comparing two sets.
 */
using System;

namespace Galmeria.RBim.RPlatform.Geometry
{
	[Flags]
	public enum SetComparisonResult
	{
		LeftEmpty = 1,
		RightEmpty = 2,
		/// <summary>
		/// BothEmpty is 3, which equals LeftEmpty | RightEmpty, so it carries both flags.
		/// </summary>
		BothEmpty = 3,
		Disjoint = 4,
		Overlap = 8,
		Subset = 16,
		Superset = 32,
		Equal = 64
	}
}
