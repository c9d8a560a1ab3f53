using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS
{
	/// <summary>
	/// Подключает трубы друг к другу, предварительно создавая необходимые фитинги (the tube counterpart of
	/// CcAutoLinker: a corner, a tee or a cross from the mount system that TbDbAdaptorService linked).
	/// </summary>
	public class TbAutoLinker : CwComponent
	{
		/// <summary>
		/// The bend of the mount system, or null when it or its fitting set is missing.
		/// </summary>
		public DbScsTubeFitting GetAngle(DbTbMountSystem ms)
		{
			if (ms == null || ms.CanalFittings == null)
			{
				return null;
			}
			return ms.CanalFittings.DbBend;
		}

		/// <summary>
		/// A tee whose main branch has the larger diameter and whose outlet the smaller one.
		/// </summary>
		public DbScsTubeFitting GetTriple(FittingArmSizes sizes, DbTbMountSystem ms)
		{
			if (ms == null || ms.CanalFittings == null)
			{
				return null;
			}
			foreach (DbScsTubeFitting triple in ms.CanalFittings.DbTriples)
			{
				if (triple.DiameterMainBranch == sizes.MaxW && triple.DiameterOutBranch == sizes.MinW)
				{
					return triple;
				}
			}
			return null;
		}

		/// <summary>
		/// A cross whose first branch has the larger diameter and whose second branch the smaller one.
		/// </summary>
		public DbScsTubeFitting GetCross(FittingArmSizes sizes, DbTbMountSystem ms)
		{
			if (ms == null || ms.CanalFittings == null)
			{
				return null;
			}
			foreach (DbScsTubeFitting cross in ms.CanalFittings.DbCrosses)
			{
				if (cross.Diameter1Branch == sizes.MaxW && cross.Diameter2Branch == sizes.MinW)
				{
					return cross;
				}
			}
			return null;
		}

		/// <summary>
		/// The specification row of one fitting: a copy carrying the catalogue id that the mount system gives for
		/// its type (or its own id for a custom fitting or OTHER); none when no id above zero is found.
		/// </summary>
		internal List<IDbSpecificationObject> GetFittingDbObjects(ScsTubeFitting fitting, DbTbMountSystem ms)
		{
			var result = new List<IDbSpecificationObject>();
			if (ms == null || ms.DbId <= 0 || ms.CanalFittings == null)
			{
				return result;
			}
			var fk = new ScsTubeFitting { DbId = fitting.DbId, FittingType = fitting.FittingType };

			var parentObj = fitting.ParentObject as ScsFitting;
			bool isCustomFitting = parentObj != null && parentObj.FittingType == ScsFittingTypeEnum.CUSTOM;

			if (!isCustomFitting)
			{
				DbScsTubeFitting dbFitting;
				switch (fitting.FittingType)
				{
					case ScsTubeFittingTypeEnum.OTHER:
						//ничего не делать, ссылку на тип фитинга установит пользователь
						dbFitting = null;
						break;
					case ScsTubeFittingTypeEnum.ANGLE:
						dbFitting = GetAngle(ms);
						break;
					case ScsTubeFittingTypeEnum.TRIPLE:
						dbFitting = GetTriple(fitting.ArmsSizes, ms);
						break;
					case ScsTubeFittingTypeEnum.CROSS:
						dbFitting = GetCross(fitting.ArmsSizes, ms);
						break;
					default:
						throw new ArgumentOutOfRangeException("fittingType");
				}
				if (dbFitting != null && dbFitting.DbId > 0)
				{
					fk.DbId = dbFitting.DbId;
				}
			}

			if (fk.DbId > 0)
			{
				result.Add(fk);
			}
			return result;
		}

		/// <summary>
		/// Прикрепляет фитинги труб к соединяющимся трубам: a corner for two arms, a tee for three, a cross for
		/// four. Old fittings are reused one by one; those left over are deleted.
		/// </summary>
		public void AttachTubeFitting(FittingData fData)
		{
			var oldFittings = fData.Fitting.GetChildren<ScsTubeFitting>(typeof(ScsTubeFitting));
			try
			{
				List<FittingData.FittingArmData> arms = fData.GetArms(ScsCanalTypeEnum.TUBE);
				if (arms.Count <= 1)
				{
					return;
				}
				if (arms.Count == 2)
				{
					InstallFittingAngle(fData, arms, oldFittings);
				}
				if (arms.Count == 3)
				{
					InstallFittingBranch(fData, arms, oldFittings, ScsTubeFittingTypeEnum.TRIPLE);
				}
				if (arms.Count == 4)
				{
					InstallFittingBranch(fData, arms, oldFittings, ScsTubeFittingTypeEnum.CROSS);
				}
			}
			finally
			{
				foreach (ScsTubeFitting fitting in oldFittings)
				{
					fitting.Delete();
				}
			}
		}

		private void InstallFittingBranch(FittingData fData, IEnumerable<FittingData.FittingArmData> arms,
			List<ScsTubeFitting> oldFittings, ScsTubeFittingTypeEnum fittingType)
		{
			var armsSizes = new FittingArmSizes();
			var canals = new List<ScsCanal>();
			foreach (var arm in arms)
			{
				canals.Add(arm.Canal);
			}
			if (!armsSizes.FillSizes(canals, ScsCanalTypeEnum.TUBE))
			{
				return;
			}

			string title = fittingType == ScsTubeFittingTypeEnum.TRIPLE ? "Тройник: " : "Крестовина: ";
			DbTbMountSystem ms = null;
			DbScsTubeFitting dbFitting = null;
			foreach (ScsCanal canal in canals)
			{
				var tubeCanal = canal as ScsTubeCanal;
				if (tubeCanal == null)
				{
					continue;
				}
				dbFitting = fittingType == ScsTubeFittingTypeEnum.TRIPLE
					? GetTriple(armsSizes, tubeCanal.Db)
					: GetCross(armsSizes, tubeCanal.Db);
				if (dbFitting != null)
				{
					ms = tubeCanal.Db;
					break;
				}
			}

			ScsTubeFitting fk = GetFitting(fData.Fitting, oldFittings);
			fk.ArmsSizes = armsSizes;
			fk.FittingType = fittingType;
			fk.DbMsId = ms == null ? -1 : ms.DbId;
			if (dbFitting != null)
			{
				fk.TitleName = title + dbFitting.DbName;
				fk.DbId = dbFitting.DbId;
			}
			else
			{
				fk.TitleName = title + "Не подобран";
			}

			fData.Fitting.Modify();
			fk.Modify();
		}

		private void InstallFittingAngle(FittingData fData, List<FittingData.FittingArmData> arms,
			List<ScsTubeFitting> oldFittings)
		{
			FittingData.FittingArmData arm = arms[0];
			FittingData.FittingArmData outArm = arms[1];
			if ((arm.Direction.Length() == 0) || (outArm.Direction.Length() == 0))
			{
				return;
			}

			var angle = Point3d.MathSrv.angleToVector(arm.Direction, outArm.Direction);
			// Collinear or opposite arms form a straight run, not a corner.
			if (ScsCanalAutoLink.IsAngleEqual(angle, 0) || ScsCanalAutoLink.IsAngleEqual(angle, Math.PI))
			{
				return;
			}

			var tubeCanal = arm.Canal as ScsTubeCanal;
			DbTbMountSystem ms = tubeCanal != null ? tubeCanal.Db : null;

			ScsTubeFitting fk = GetFitting(fData.Fitting, oldFittings);
			fk.FittingType = ScsTubeFittingTypeEnum.ANGLE;
			fk.DbMsId = ms != null ? ms.DbId : -1;
			fk.TitleName = "Угол: ";
			DbScsTubeFitting dbFitting = GetAngle(ms);
			if (dbFitting != null)
			{
				fk.TitleName = "Угол: " + dbFitting.DbName;
				fk.DbId = dbFitting.DbId;
			}
			fk.Modify();
		}

		private ScsTubeFitting GetFitting(AcadObject scsFitting, List<ScsTubeFitting> oldFittings)
		{
			if (oldFittings.Count > 0)
			{
				ScsTubeFitting result = oldFittings[0];
				oldFittings.RemoveAt(0);
				return result;
			}
			return ScsCanalAutoLink.CreateNewFitting<ScsTubeFitting>(scsFitting);
		}
	}
}
