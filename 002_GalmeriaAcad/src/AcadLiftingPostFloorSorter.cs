/*
 * Orders lifting posts by ascending FloorNumberD, for sorting a list of posts floor by floor.
 */
using System.Collections.Generic;

namespace Galmeria.Acad
{
	public class AcadLiftingPostFloorSorter : IComparer<AcadLiftingPost>
	{
		#region IComparer<AcadLiftingPost> Members

		int IComparer<AcadLiftingPost>.Compare(AcadLiftingPost x, AcadLiftingPost y)
		{
			return x.FloorNumberD.CompareTo(y.FloorNumberD);
		}

		#endregion
	}
}
