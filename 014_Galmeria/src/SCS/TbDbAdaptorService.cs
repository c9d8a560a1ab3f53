/*
 * Attaches database tube fittings to a tube mount system: LinkToDbTb gives it a fresh fittings
 * container, then fills in the bend, triples and crosses. Each step matches fitting type, a
 * case-insensitive series name and one diameter against the canal's external diameter. The
 * container must exist before the three link steps run, since each writes into it, and calling
 * again discards earlier links. Without a tube canal, nothing is linked.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.SCS.DbObjects;
using Galmeria.Utils;

namespace Galmeria.SCS
{
	public class TbDbAdaptorService : CwComponent
	{
		public void LinkToDbTb(DbTbMountSystem mountSystem)
		{
			(mountSystem).CanalFittings = new TubeCanalFittings();
			LinkTbBend(mountSystem);
			LinkTbTriple(mountSystem);
			LinkTbCross(mountSystem);
		}

		private void LinkTbCross(DbTbMountSystem msTube)
		{
			if (msTube.TubeCanal == null)
				return;
			var crosses = ToolwareModule.DatabaseProxy.GetDb(typeof (DbScsTubeFitting))
						   .Select<DbScsTubeFitting>(delegate(DbScsTubeFitting cableFitting)
						   {
							   if (cableFitting.FittingType != ScsTubeFittingTypeEnum.CROSS)
								   return false;
							   if (!StringUtils.IsEqualNoCase(cableFitting.DbSeries, msTube.CrossSeriaValue))
								   return false;
							   // Crosses match on the first branch diameter, triples on the main
							   // branch and bends on the plain diameter, each by exact equality.
							   if (cableFitting.Diameter1Branch != msTube.TubeCanal.ExternalDiameter)
								   return false;
							   return true;
						   });
			msTube.CanalFittings.DbCrosses.AddRange(crosses);
		}

		private void LinkTbTriple(DbTbMountSystem msTube)
		{
			if (msTube.TubeCanal == null)
				return;
			var triples = ToolwareModule.DatabaseProxy.GetDb(typeof(DbScsTubeFitting))
						   .Select<DbScsTubeFitting>(delegate(DbScsTubeFitting cableFitting)
						   {
							   if (cableFitting.FittingType != ScsTubeFittingTypeEnum.TRIPLE)
								   return false;
							   if (!StringUtils.IsEqualNoCase(cableFitting.DbSeries, msTube.TripleSeriaValue))
								   return false;
							   if (cableFitting.DiameterMainBranch != msTube.TubeCanal.ExternalDiameter)
								   return false;
							   return true;
						   });
			msTube.CanalFittings.DbTriples.AddRange(triples);
		}

		private void LinkTbBend(DbTbMountSystem msTube)
		{
			if (msTube.TubeCanal == null)
				return;
			DbScsTubeFitting[] bends = ToolwareModule.DatabaseProxy.GetDb(typeof(DbScsTubeFitting))
						   .Select<DbScsTubeFitting>(delegate(DbScsTubeFitting cableFitting)
						   {
							   if (cableFitting.FittingType != ScsTubeFittingTypeEnum.ANGLE)
								   return false;
							   if (!StringUtils.IsEqualNoCase(cableFitting.DbSeries, msTube.AngleSeriaValue))
								   return false;
							   if (cableFitting.Diameter != msTube.TubeCanal.ExternalDiameter)
								   return false;
							   return true;
						   });
			// Only the first matching bend is kept; with no match, DbBend keeps whatever the fresh
			// container set.
			if (bends.Length > 0)
				msTube.CanalFittings.DbBend = bends[0];
		}
	}
}
