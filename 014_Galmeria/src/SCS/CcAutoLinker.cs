/*
 * Picks and attaches cable-fitting children (angles, tees and corks) for canal junctions, vertical
 * trace levels and dead ends, matching them against the mount system's fitting catalogue. Each
 * public attach method first collects the node's existing ScsCableFitting children and reuses them
 * one at a time through GetFitting. A finally block then deletes whatever was not reused, so on
 * every exit path, early returns and exceptions included, the node keeps only the fittings chosen
 * in this call. Catalogue lookups go through GetAngle and GetTriple, which give null when there is
 * no mount system or fitting set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS
{
    /// <summary>
    /// Подключает кабельные каналы друг к другу,
    /// предварительно создавая необходимые фитинги
    /// </summary>
    public class CcAutoLinker : CwComponent
    {

        /// <summary>
        /// Maps an angle kind to the matching catalogue entry; the entry itself may still be null,
        /// and an unlisted angle kind throws.
        /// </summary>
        public DbScsCableFitting GetAngle(ScsAngleType angleType, DbCcMountSystem ms)
        {
            if (ms == null || ms.CanalFittings == null)
            {
                return null;
            }
            switch (angleType)
            {
                case ScsAngleType.INSIDE:
                    return ms.CanalFittings.DbInsideAngle;

                case ScsAngleType.OUTSIDE:
                    return ms.CanalFittings.DbOutsideAngle;

                case ScsAngleType.PLAIN:
                    return ms.CanalFittings.DbBend;

                default:
                    throw new ArgumentOutOfRangeException("angleType");
            }
        }

        /// <summary>
        /// Finds a tee whose main branch has the larger depth and width and whose outlet has the
        /// smaller ones, matched exactly. A null ms or a null fitting set gives null.
        /// </summary>
        public DbScsCableFitting GetTriple(FittingArmSizes sizes, DbCcMountSystem ms)
        {
            if (ms == null || ms.CanalFittings == null)
            {
                return null;
            }
            // The first tee in catalogue order that matches wins; sizes must match exactly, so
            // near sizes do not count.
            foreach (DbScsCableFitting triple in ms.CanalFittings.DbTriples)
            {
                if ((triple.DepthMainBranch == sizes.MaxD) && (triple.WidthMainBranch == sizes.MaxW) &&
                    (triple.DepthOutBranch == sizes.MinD) && (triple.WidthOutBranch == sizes.MinW))
                {
                    return triple;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns at most one record: a new ScsCableFitting carrying the fitting's DbId and type.
        /// For standard fittings its DbId is replaced by the mount system's catalogue id for that
        /// type when one exists and is positive. The list is empty when ms is null, unsaved (DbId
        /// of zero or less) or has no fitting set, or when the final DbId is not positive.
        /// </summary>
        internal List<IDbSpecificationObject> GetFittingDbObjects(ScsCableFitting fitting, DbCcMountSystem ms)
        {
            var result = new List<IDbSpecificationObject>();
            if (ms == null)
            {
                return result;
            }
            if (ms.DbId <= 0)
            {
                return result;
            }
            if (ms.CanalFittings == null)
            {
                return result;
            }
            // Building a separate object keeps the passed fitting unchanged while its DbId is
            // swapped for a catalogue id.
            var fk = new ScsCableFitting(){DbId = fitting.DbId, FittingType = fitting.FittingType};

            var parentObj = fitting.ParentObject as ScsFitting;

            //если обвязка пользовательская
            bool isCustomFitting = parentObj != null && parentObj.FittingType == ScsFittingTypeEnum.CUSTOM;

            // A fitting whose parent has the custom fitting type keeps its own DbId and skips the
            // catalogue lookup.
            if (!isCustomFitting)
            {
                switch (fitting.FittingType)
                {
                    case ScsCableFittingTypeEnum.OTHER:
                        //ничего не делать, ссылку на тип фитинга установит пользователь
                        break;

                    case ScsCableFittingTypeEnum.JOINT:
                        //ничего не делать, ссылку на тип фитинга установит пользователь
                        break;

                    case ScsCableFittingTypeEnum.INSIDE_ANGLE:
                        // The catalogue id is used only if the entry exists and is positive;
                        // otherwise the fitting's own DbId stays.
                        if (ms.CanalFittings.DbInsideAngle != null && ms.CanalFittings.DbInsideAngle.DbId > 0)
                        {
                            fk.DbId = ms.CanalFittings.DbInsideAngle.DbId;
                        }
                        break;

                    case ScsCableFittingTypeEnum.OUTSIDE_ANGLE:
                        if (ms.CanalFittings.DbOutsideAngle != null && ms.CanalFittings.DbOutsideAngle.DbId > 0)
                        {
                            fk.DbId = ms.CanalFittings.DbOutsideAngle.DbId;
                        }
                        break;

                    case ScsCableFittingTypeEnum.PLAIN_ANGLE:
                        if (ms.CanalFittings.DbBend != null && ms.CanalFittings.DbBend.DbId > 0)
                        {
                            fk.DbId = ms.CanalFittings.DbBend.DbId;
                        }
                        break;

                    case ScsCableFittingTypeEnum.TRIPLE:
                        // Tee lookup uses the fitting's stored arm sizes, so it finds a record
                        // only if those sizes still match a catalogue tee exactly.
                        DbScsCableFitting triple = GetTriple(fitting.ArmsSizes, ms);
                        if (triple != null && triple.DbId > 0)
                        {
                            fk.DbId = triple.DbId;
                        }
                        break;

                    case ScsCableFittingTypeEnum.CORK:
                        if (ms.CanalFittings.DbCork != null && ms.CanalFittings.DbCork.DbId > 0)
                        {
                            fk.DbId = ms.CanalFittings.DbCork.DbId;
                        }
                        break;

                    default:
                        // An unlisted fitting type throws even when the mount system is valid;
                        // custom fittings never reach this switch.
                        throw new ArgumentOutOfRangeException("fittingType");
                }
            }

            // Example: an INSIDE_ANGLE fitting with DbId 0 and no inside angle in the catalogue
            // keeps 0 and gives an empty list.
            if (fk.DbId > 0)
            {
                result.Add(fk);
            }
            return result;
        }

        /// <summary>
        /// Прикрепляет кабельные фитинги
        /// к соединяющимся кабельным каналам
        //// и устанавливает необходимый тип обвязки
        //// согласно названиям каналов
        /// </summary>
        public void AttachCableFitting(FittingData fData)
        {
            // GetFitting removes each reused fitting from this list, so the finally block deletes
            // only the surplus. With fewer than two cable arms, or more than three, nothing is
            // installed and every old fitting is deleted.
            var oldFittings = fData.Fitting.GetChildren<ScsCableFitting>(typeof (ScsCableFitting));
            try
            {
                List<FittingData.FittingArmData> arms = fData.GetArms(ScsCanalTypeEnum.CABLE);
                if (arms.Count <= 1)
                {
                    return;
                }
                // Two arms take an angle and three take a tee; the arm counts are exclusive, so at
                // most one branch runs.
                if (arms.Count == 2)
                {
                    // соединение под углом
                    InstallFittingAngle(fData, arms, oldFittings);
                }
                if (arms.Count == 3)
                {
                    // соединение тройником
                    InstallFittingTriple(fData, arms, oldFittings);
                }
            }
            finally
            {
                RemoveOldFittings(oldFittings);
            }
        }

        /// <summary>
        /// Установить в обвясках тройник
        /// </summary>
        private void InstallFittingTriple(FittingData fData, IEnumerable<FittingData.FittingArmData> arms,
                                          List<ScsCableFitting> oldFittings)
        {
            var armsSizes = new FittingArmSizes();
            var canals = new List<ScsCanal>();
            foreach (var arm in arms)
            {
                canals.Add(arm.Canal);
            }
            // If the sizes cannot be filled, no fitting is reused, so the caller's cleanup deletes
            // every old one.
            if (!armsSizes.FillSizes(canals, ScsCanalTypeEnum.CABLE))
            {
                return;
            }

            DbCcMountSystem ms = null;
            // The mount system is taken from the first cable canal whose catalogue holds a
            // matching tee; canals that are not ScsCabelCanal are skipped.
            foreach (ScsCanal canal in canals)
            {
                var cableCanal = canal as ScsCabelCanal;
                if (cableCanal != null)
                {
                    DbScsCableFitting triple = GetTriple(armsSizes, cableCanal.Db);
                    if (triple != null)
                    {
                        ms = cableCanal.Db;
                        break;
                    }
                }
            }

            ScsCableFitting fk = GetFitting(fData.Fitting, oldFittings);
            fk.ArmsSizes = armsSizes;
            fk.FittingType = ScsCableFittingTypeEnum.TRIPLE;
            // -1 marks that no arm's mount system offered a matching tee.
            if (ms == null)
            {
                fk.DbMsId = -1;
            }
            else
            {
                fk.DbMsId = ms.DbId;
            }

            // When ms is null, GetTriple returns null and the title takes the not-selected text;
            // DbId is then left as it was.
            DbScsCableFitting dbFitting = GetTriple(armsSizes, ms);
            if (dbFitting != null)
            {
                fk.TitleName = "Тройник: " + dbFitting.DbName;
                fk.DbId = dbFitting.DbId;
            }
            else
            {
                fk.TitleName = "Тройник: Не подобран";
            }

            // Here both the junction object and the fitting are modified, whereas the angle path
            // modifies only the fitting.
            fData.Fitting.Modify();
            fk.Modify();
        }

        /// <summary>
        /// Установить в обвясках угол
        /// </summary>
        private void InstallFittingAngle(FittingData fData, List<FittingData.FittingArmData> arms,
                                         List<ScsCableFitting> oldFittings)
        {
            FittingData.FittingArmData arm = arms[0];
            FittingData.FittingArmData outArm = arms[1];
            // A zero-length direction gives no measurable angle, so no fitting is installed and
            // the old ones are deleted.
            if ((arm.Direction.Length() == 0) || (outArm.Direction.Length() == 0))
            {
                return;
            }

            // The angle's catalogue comes from the first arm's canal only.
            DbCcMountSystem ms = arm.Canal.Db as DbCcMountSystem;
            var msOut = outArm.Canal.Db as DbCcMountSystem;
            var angle = Point3d.MathSrv.angleToVector(arm.Direction, outArm.Direction);
            // Straight-through (0) and reversed (π) joins need no angle fitting, so returning here
            // also lets the caller delete any old angle.
            if (ScsCanalAutoLink.IsAngleEqual(angle, 0))
            {
                // колинеарность - не подходит
                return;
            }
            if (ScsCanalAutoLink.IsAngleEqual(angle, Math.PI))
            {
                // противоположность - не подходит
                return;
            }
            ScsCableFitting fk = GetFitting(fData.Fitting, oldFittings);
            // Any other AngleType leaves FittingType unchanged, and GetAngle below then throws
            // ArgumentOutOfRangeException.
            switch (fData.Fitting.AngleType)
            {
                case ScsAngleType.INSIDE:
                    fk.FittingType = ScsCableFittingTypeEnum.INSIDE_ANGLE;
                    break;

                case ScsAngleType.OUTSIDE:
                    fk.FittingType = ScsCableFittingTypeEnum.OUTSIDE_ANGLE;
                    break;

                case ScsAngleType.PLAIN:
                    fk.FittingType = ScsCableFittingTypeEnum.PLAIN_ANGLE;
                    break;
            }

            fk.DbMsId = ms != null ? ms.DbId : -1;

            // When no catalogue entry is found, the title keeps just this prefix and DbId keeps
            // its earlier value.
            fk.TitleName = "Угол: ";
            DbScsCableFitting dbFitting = GetAngle(fData.Fitting.AngleType, ms);
            if (dbFitting != null)
            {
                fk.TitleName = "Угол: " + dbFitting.DbName;
                fk.DbId = dbFitting.DbId;
            }
            fk.Modify();
        }

        /// <summary>
        /// Удаляет старые обвязки
        /// </summary>
        private void RemoveOldFittings(IEnumerable<ScsCableFitting> oldFittings)
        {
            foreach (ScsCableFitting fitting in oldFittings)
            {
                fitting.Delete();
            }
        }

        /// <summary>
        /// Old fittings are reused from the front of the list. Removing them from the shared list
        /// is what keeps them out of the later cleanup, and a new child is created under scsFitting
        /// only when none are left.
        /// </summary>
        private ScsCableFitting GetFitting(AcadObject scsFitting, List<ScsCableFitting> oldFittings)
        {
            if (oldFittings.Count > 0)
            {
                //использовать обвязки из старых, если они есть
                ScsCableFitting result = oldFittings[0];
                oldFittings.RemoveAt(0);
                return result;
            }
            return ScsCanalAutoLink.CreateNewFitting<ScsCableFitting>(scsFitting);
        }

        /// <summary>
        /// Устанавливает тройники в кабельных переходах
        //// в местах соединения трассы с каналом
        /// </summary>
        public void InstallCableOverfallCouplers(FtVertCanalData vertData)
        {
            // Each cable level gets at most one fitting from the shared pool; non-cable levels and
            // fitting types other than angle and tee get none, so their old fittings may be
            // deleted.
            var oldFittings = vertData.Trace.GetChildren<ScsCableFitting>(typeof (ScsCableFitting));
            try
            {
                foreach (FtVertCanalLevel level in vertData.Levels)
                {
                    if (level.LevelCanalType != ScsCanalTypeEnum.CABLE)
                    {
                        continue;
                    }
                    ScsFittingTypeEnum fType = level.FittingType;
                    switch (fType)
                    {
                        // Не является развилкой
                        case ScsFittingTypeEnum.ANGLE:
                            {
                                ScsCableFitting fk = GetFitting(vertData.Trace, oldFittings);
                                fk.FittingType = ScsCableFittingTypeEnum.PLAIN_ANGLE;
                                fk.TitleName = "Угол плоский";
                                var canal = level.VertCanal as ScsCabelCanal;
                                // Without a cable canal record, DbMsId keeps whatever a reused
                                // fitting already held.
                                if (canal != null && canal.Db != null)
                                {
                                    fk.DbMsId = canal.Db.DbId;
                                }
                                DbScsCableFitting dbFitting = GetAngle(ScsAngleType.PLAIN, canal != null ? canal.Db : null);
                                if (dbFitting != null)
                                {
                                    fk.TitleName = "Угол плоский: " + dbFitting.DbName;
                                    fk.DbId = dbFitting.DbId;
                                }
                                fk.Modify();
                            }
                            break;

                        //отвод с тройником
                        case ScsFittingTypeEnum.TRIPLE:
                            {
                                var armsSizes = new FittingArmSizes();
                                // A tee is installed only when the outgoing canals give complete
                                // arm sizes; otherwise this level takes no fitting.
                                if (armsSizes.FillSizes(level.OutCanals, ScsCanalTypeEnum.CABLE))
                                {
                                    ScsCableFitting fk = GetFitting(vertData.Trace, oldFittings);
                                    fk.FittingType = ScsCableFittingTypeEnum.TRIPLE;
                                    fk.TitleName = "Т-переход";
                                    var canal = level.VertCanal as ScsCabelCanal;
                                    if (canal != null && canal.Db != null)
                                    {
                                        fk.DbMsId = canal.Db.DbId;
                                    }
                                    // The tee is looked up in the vertical canal's catalogue using
                                    // the sizes of the outgoing canals.
                                    DbScsCableFitting dbFitting = GetTriple(armsSizes, canal != null ? canal.Db : null);
                                    if (dbFitting != null)
                                    {
                                        fk.TitleName = "Т-переход: " + dbFitting.DbName;
                                        fk.DbId = dbFitting.DbId;
                                    }
                                    fk.Modify();
                                }
                            }
                            break;
                    }
                }
            }
            finally
            {
                RemoveOldFittings(oldFittings);
            }
        }

        /// <summary>
        /// Установить заглушки для кабельных лотков в тупиках
        /// </summary>
        public void AttachCableCorks(ScsCcCork cork)
        {
            var oldFittings = cork.GetChildren<ScsCableFitting>(typeof (ScsCableFitting));
            try
            {
                // A cork is set only at a dead end: the joint must exist and carry exactly one
                // canal, and that canal must be a cable canal with both a mount system and a canal
                // record.
                IJointObject jointObj = ToolwareModule.NetService.GetMainObjectJoint(cork);
                if (jointObj == null)
                {
                    return;
                }
                List<ScsCanal> canals = ScsCanalAutoLink.GetJointCanals(jointObj as Common.Nets.Node);
                if (canals.Count != 1)
                {
                    return;
                }

                var cableCanal = canals[0] as ScsCabelCanal;
                if (cableCanal == null)
                {
                    return;
                }
                DbCcMountSystem ms = cableCanal.Db;
                if (ms == null)
                {
                    return;
                }
                if (ms.CableCanal == null)
                {
                    return;
                }

                ScsCableFitting fk = GetFitting(cork, oldFittings);
                fk.FittingType = ScsCableFittingTypeEnum.CORK;
                // The title is built from the canal record's name, not from the cork's catalogue
                // entry.
                fk.TitleName = "Заглушка: " + ms.CableCanal.DbName;
                fk.DbMsId = ms.DbId;
                // CanalFittings is checked for null here, as in GetAngle.
                if (ms.CanalFittings != null && ms.CanalFittings.DbCork != null)
                {
                    fk.DbId = ms.CanalFittings.DbCork.DbId;
                }
                // When the catalogue has no cork, DbId keeps its earlier value, which for a reused
                // fitting is its old id.
                fk.Modify();
            }
            finally
            {
                RemoveOldFittings(oldFittings);
            }
        }
    }
}
