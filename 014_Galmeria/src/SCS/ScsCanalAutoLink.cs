/*
 * Static helpers for canal linking. They collect the first canal of each trace joined at a node,
 * add a new fitting object to a drawing object and its net, and classify a bend angle into a bend
 * type.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Common.Nets;
using Galmeria.SCS;
using Galmeria.ModuleBase;

namespace Galmeria.SCS
{
	public class ScsCanalAutoLink : CwComponent
	{
		public static List<ScsCanal> GetJointCanals(Node node)
		{
			var res = new List<ScsCanal>();

			foreach (Node ch in node.Nodes)
			{
				if (ch is ITraceSegment)
				{
					// Traces that are not ScsTrace or that have no canal are skipped.
					var tr = GetTraceCanal((ch as ITraceSegment).RealTrace as ScsTrace);
					if (tr != null)
						res.Add(tr);
				}
			}

			return res;
		}

		public static ScsCanal GetTraceCanal(ScsTrace traceSegment)
		{
			ITraceObject trace = traceSegment;
			// A null trace or an empty canal list gives null.
			if (trace == null || trace.CanalList.Count == 0)
				return null;

			return trace.CanalList[0] as ScsCanal;
		}

		public static FittingType CreateNewFitting<FittingType>(AcadObject acadObject) where FittingType : AcadObject
		{
            FittingType newItemObj = default(FittingType);
			
			try
			{
				AcadNet obgData = acadObject.Net;
				
				// Objects on a paper space switch the database. The finally block switches it back
				// even when creation throws.
				if (acadObject.AcId.paperId > 0)
					AcadServices.Database.setDataBase(acadObject.AcId.paperId);
				
			    newItemObj = DoCreator.Create(typeof (FittingType)) as FittingType;
				acadObject.ContentList.Add(newItemObj);
				
				obgData.AddNetNode(newItemObj);
				
				newItemObj.Modify();
				acadObject.Modify();
			}
			finally
			{
				if (acadObject.AcId.paperId > 0)
					AcadServices.Database.remDataBase();
			}

			return newItemObj;
		}

		/// <summary>
		/// A tolerance of PI/72, which is 2.5 degrees.
		/// </summary>
		private const double AngleTolerance = System.Math.PI / 72;
		public static bool GetBendType(double angle, out ScsBendTypeEnum bendType)
		{
			bendType = ScsBendTypeEnum.OTHER;

			// Straight (PI) and zero angles are not bends and return false with OTHER.
			if (IsAngleEqual(angle, Math.PI))
				return false;

			if (IsAngleEqual(angle, 0))
				return false;

			if (IsAngleEqual(angle, Math.PI / 2))
			{
				bendType = ScsBendTypeEnum.DIRECT;
				return true;
			}

			// The exact checks run before the ranges, so an angle near 3PI/4 is ANGLE_45 and not
			// OPTIONAL_0_45.
			if (IsAngleEqual(angle, 3 * Math.PI / 4))
			{
				bendType = ScsBendTypeEnum.ANGLE_45;
				return true;
			}

			// For example, 2.5: it is not within PI/72 of PI, 0, PI/2 or 3PI/4, and it is at least
			// the first bound, so OPTIONAL_0_45. Angles above PI plus the tolerance fall through
			// and return false.
			if (angle >= 2.3125612588924866 && angle <= Math.PI)
			{
				bendType = ScsBendTypeEnum.OPTIONAL_0_45;
				return true;
			}
			if (angle >= 1.5271630954950384 && angle <= Math.PI)
			{
				bendType = ScsBendTypeEnum.OPTIONAL;
				return true;
			}

			return false;
		}

		public static bool IsAngleEqual(double fAngle, double sAngle)
		{
			// The absolute difference is compared inclusively. Angles are not normalised, so 2PI
			// does not equal 0.
			double dif = fAngle - sAngle;
			
			if (dif < 0)
				dif *= -1;
			
			if (dif <= AngleTolerance)
				return true;

			return false;
		}
	}
}
