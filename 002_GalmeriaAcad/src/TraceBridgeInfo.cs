/*
 * Records a pair of joints as a bridge and matches pairs against it in either order by reference
 * comparison. The static overload returns true if any entry in the list matches, and false for an
 * empty list.
 */
using System.Collections.Generic;

namespace Galmeria.Acad
{
	public class TraceBridgeInfo
	{
		private IJointObject _fJoint;
		private IJointObject _sJoint;

		public TraceBridgeInfo(IJointObject fJoint, IJointObject sJoint)
		{
			_fJoint = fJoint;
			_sJoint = sJoint;
		}

		public bool IsBridge(IJointObject fJoint, IJointObject sJoint)
		{
			if (fJoint == _fJoint && sJoint == _sJoint)
				return true;

			if (fJoint == _sJoint && sJoint == _fJoint)
				return true;

			return false;
		}

		public static bool IsBridge(List<TraceBridgeInfo> infoList, IJointObject fJoint, IJointObject sJoint)
		{
			foreach (TraceBridgeInfo info in infoList)
			{
				if (info.IsBridge(fJoint, sJoint))
					return true;
			}

			return false;
		}
	}
}
