/*
 * Places gutter fitting objects on trace fittings, on vertical canal transitions and on corks, and
 * later turns each placed fitting into the catalogue items it stands for. Each public
 * Install/Attach method first collects the existing ScsGcFitting children as a reuse pool.
 * GetFitting hands these out one at a time, and whatever is left is deleted in a finally block, so
 * a rerun replaces the previous set. AttachGutterFitting sorts the gutters of all gutter arms into
 * height levels through LevelGutterData and GutterBranch, and each level becomes one bend per
 * gutter, a single tee or a cross. GetFittingDbObjects reads the stored FittingType and dispatches
 * to the Link* methods. These check the gutter configuration flags and the catalogue entries, and
 * fall back from one kind of part to another when the first choice gives nothing.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Common.Nets;
using Galmeria.Data;
using Galmeria.ModuleBase;
using Galmeria.Platform;
using Galmeria.SCS.DbObjects;
using Galmeria.Studio;

namespace Galmeria.SCS
{
    /// <summary>
    ///     Класс связывающий объекта оборудования в лотках кабельных с базой данных
    /// </summary>
    public class GcAutoLinker : CwComponent
    {
        /// <summary>
        ///     Установка муфт для лотка внатяг
        /// </summary>
        /// <param name="vertData">информация по лотку внатяг</param>
        public void InstallGutterOverfallCouplers(FtVertCanalData vertData)
        {
            // Existing fittings on the trace form the reuse pool: GetFitting takes entries from
            // its head, and the entries still in it when the method ends are deleted in the
            // finally block.
            List<ScsGcFitting> oldFittings = vertData.Trace.GetChildren<ScsGcFitting>(typeof(ScsGcFitting));

            // The try/finally removes the unused pool entries even on an early return or an
            // exception, so fittings from a previous run that were not reused do not remain on the
            // trace.
            try
            {
                foreach (FtVertCanalLevel level in vertData.Levels)
                {
                    // Only gutter levels get fittings here; levels of any other canal type are
                    // passed over.
                    if (level.LevelCanalType == ScsCanalTypeEnum.GUTTER)
                    {
                        ScsFittingTypeEnum fittingType = level.FittingType;
                        // Only the ANGLE fitting type is handled; any other type adds nothing for
                        // this level and the loop moves on.
                        switch (fittingType)
                        {
                            case ScsFittingTypeEnum.ANGLE:
                                // A downward level gets the inner vertical bend and an upward one
                                // the outer bend; a level that is neither goes through continue,
                                // which applies to the enclosing foreach and moves to the next
                                // level.
                                ScsGutterFittingTypeEnum gutterFittingType =
                                    ScsGutterFittingTypeEnum.VERTICAL_BEND_INNER;
                                if (level.IsDown)
                                    gutterFittingType = ScsGutterFittingTypeEnum.VERTICAL_BEND_INNER;
                                else if (level.IsUp)
                                    gutterFittingType = ScsGutterFittingTypeEnum.VERTICAL_BEND_OUTER;
                                else continue;

                                ScsGutterCanal gutter = level.VertCanal as ScsGutterCanal;
                                // A level whose canal is not a gutter canal ends the whole method
                                // at this point, not only this level; the finally block still
                                // deletes the pool entries that were not reused.
                                if (gutter == null) return;
                                DbGcMountSystem gutterMountSystem = gutter.Db;
                                
                                // One fitting is produced for each gutter of the mount system that
                                // has a gutter assigned, so a system holding three assigned
                                // gutters gives three fittings on the trace.
                                foreach (DbGcSystemGutter gtr in gutterMountSystem.Gutters)
                                {
                                    if (gtr.Gutter == null) continue;

                                    ScsGcFitting scsFit = GetFitting(vertData.Trace, oldFittings);
                                    scsFit.FittingType = gutterFittingType;
                                    // DbMsId is taken from the kit the gutter belongs to, cast to
                                    // a mount system, not from the level's own mount system
                                    // variable.
                                    scsFit.DbMsId = (gtr.Kit as DbGcMountSystem).DbId;
                                    scsFit.GutterLabel = gtr.Label;

                                    // The title is generated only after type, system id and label
                                    // are set, and Modify follows once all properties are in
                                    // place.
                                    scsFit.GenerateTitleName();
                                    scsFit.Modify();
                                }
                                break;
                        }
                    }
                }
            }
            finally
            {
                RemoveOldFittings(oldFittings);
            }
        }


        /// <summary>
        ///     установка зглушения на лоток
        /// </summary>
        public void AttachGutterCorks(ScsGcCork cork)
        {
            // The reuse pool here is made of the fittings already attached to the cork itself.
            List<ScsGcFitting> oldFittings = cork.GetChildren<ScsGcFitting>(typeof(ScsGcFitting));
            try
            {
                // The cork's main joint leads to the canals that meet there. Exactly one canal is
                // required, so a cork at a joint with no canal or with several canals gets no
                // fittings, and its old ones are deleted.
                IJointObject joint = ToolwareModule.NetService.GetMainObjectJoint(cork);
                if (joint == null) return;

                List<ScsCanal> canals = ScsCanalAutoLink.GetJointCanals(joint as Node);
                if (canals.Count != 1) return;

                // A non-gutter canal or a canal without a mount system also ends the method,
                // leaving only the cleanup in the finally block.
                ScsGutterCanal gutter = canals[0] as ScsGutterCanal;
                if (gutter == null) return;

                DbGcMountSystem gutterMountSystem = gutter.Db;
                if (gutterMountSystem == null) return;

                // One cork fitting is created or reused for each gutter of the mount system that
                // has a gutter assigned.
                foreach (DbGcSystemGutter gtr in gutterMountSystem.Gutters)
                {
                    if (gtr.Gutter == null) continue;

                    ScsGcFitting scsFit;
                    
                        scsFit = GetFitting(cork, oldFittings);
                        scsFit.FittingType = ScsGutterFittingTypeEnum.CORK;
                        // Unlike the vertical couplers, DbMsId here is the canal's own mount
                        // system id.
                        scsFit.DbMsId = gutterMountSystem.DbId;
                        scsFit.GutterLabel = gtr.Label;

                        //выставляем привязку к базе данных
                        scsFit.GenerateTitleName();

                        // DbId is set straight from the catalogue cork when the gutter has one;
                        // otherwise a reused fitting keeps the DbId it already had and a new one
                        // keeps its initial value.
                        if (gtr.GutterFittings.DbCork != null)
                            scsFit.DbId = gtr.GutterFittings.DbCork.DbId;
                        scsFit.Modify();                                               
                }
            }
            finally
            {
                RemoveOldFittings(oldFittings);
            }
        }

        /// <summary>
        ///     Установка фитингов лотка кабельного в 
        /// </summary>
        /// <param name="fData">Информация по лоткам кабельным примыкающим к фитингу</param>
        public void AttachGutterFitting(FittingData fData)
        {
            // The fittings already attached to the trace fitting form the reuse pool for all
            // levels handled below.
            List<ScsGcFitting> oldGutterFittings =
                fData.Fitting.GetChildren<ScsGcFitting>(typeof(ScsGcFitting));
            try
            {
                // With fewer than two gutter arms there is nothing to join, so the method returns
                // and the old fittings are deleted.
                List<FittingData.FittingArmData> gArms = fData.GetArms(ScsCanalTypeEnum.GUTTER);
                if (gArms.Count <= 1) return;

                // Collects the height levels across all arms; the same level object receives
                // gutters from different arms, and each arm becomes one branch of that level.
                List<LevelGutterData> levels = new List<LevelGutterData>();
                foreach (FittingData.FittingArmData arm in gArms)
                {
                    ScsGutterCanal gutter = arm.Canal as ScsGutterCanal;
                    DbGcMountSystem gutterMs = gutter.Db;
                    // The canal height is multiplied by 1000 before the knot-level height is
                    // added. Example: a canal height of 2.5 gives 2500, and a knot level of 150
                    // makes the gutter level 2650.
                    double armHeight = gutter.Height*1000;

                    foreach (DbGcSystemGutter gtr in gutterMs.Gutters)
                    {
                        // The parent of each gutter is cast to a system plain, whose knot level,
                        // when present, adds its height to that of the canal.
                        DbGcKnotLevel gtrKnotLevel = (gtr.Parent as DbGcSystemPlain).KnotLevel;
                        double curLevelHeight = armHeight;
                        if (null != gtrKnotLevel) curLevelHeight += gtrKnotLevel.Height;

                        // Gutters from different arms whose computed heights differ by less than
                        // 30 share one level, so slightly offset gutters on adjoining arms are
                        // treated as the same run.
                        LevelGutterData level = LevelGutterData.GetLevel(levels, curLevelHeight);


                        // The level is found or created even for a gutter with no gutter assigned.
                        // Such a level can stay without branches, and AttachGuttersOnLevel skips
                        // it because it has fewer than two.
                        if (null != gtr.Gutter) level.AddArm(gtr, arm);
                    }
                }

                // Every level is handled on its own, so one trace fitting can carry bends on one
                // level and a tee on another, all drawn from the same shared pool.
                foreach (LevelGutterData level in levels)
                    AttachGuttersOnLevel(fData, level, oldGutterFittings);
            }
            finally
            {
                RemoveOldFittings(oldGutterFittings);
            }
        }

        /// <summary>
        ///     установка фитинга на уровне
        /// </summary>
        /// <param name="fData">Информация по лоткам кабельным примыкающим к фитингу</param>
        /// <param name="level">Информация для уровня лотка</param>
        /// <param name="oldFittings">Существующие фитинги</param>
        private void AttachGuttersOnLevel(FittingData fData, LevelGutterData level,
            List<ScsGcFitting> oldFittings)
        {
            // A level needs two to four branches: two give flat bends, three a tee, four a cross.
            // A single branch, or more than four, places nothing on this level.
            if(level.Branches.Count<2 || level.Branches.Count>4)
                return;
            
            // Two branches always go to the flat bend path, whatever the number of gutters per
            // branch.
            if (level.Branches.Count == 2)
            {
                AttachGutterPlainAngle(fData, level, oldFittings);
                return;
            }

            // For tees and crosses each branch must hold exactly one gutter; a branch with several
            // gutters stops this level without placing anything.
            DbGcSystemGutter mainGutter = null;
            List<DbGcSystemGutter> sizeGutter = new List<DbGcSystemGutter>();
            foreach (GutterBranch branch in level.Branches)
            {
                if (branch.Gutters.Count != 1) return;

                // The deepest gutter becomes the main one and supplies the mount system and label.
                // With equal depths the earlier branch keeps the role, because only a strictly
                // greater depth replaces it.
                if (null == mainGutter) mainGutter = branch.Gutters[0];
                else if (mainGutter.Gutter.GutterDepth < branch.Gutters[0].Gutter.GutterDepth)
                    mainGutter = branch.Gutters[0];

                sizeGutter.AddRange(branch.Gutters);
            }

            // FillGutterSizes works out the arm sizes from all gutters on the level; if it reports
            // failure no fitting is placed.
            FittingArmSizes sizes = new FittingArmSizes();
            if (!sizes.FillGutterSizes(sizeGutter))
                return;

            ScsGcFitting scsFit = GetFitting(fData.Fitting, oldFittings);
            scsFit.FittingType = ScsGutterFittingTypeEnum.TRIPLE;
            // Each branch adds exactly one gutter, so sizeGutter.Count equals the branch count:
            // three gives TRIPLE, four gives CROSS.
            if (sizeGutter.Count == 4) scsFit.FittingType = ScsGutterFittingTypeEnum.CROSS;
            scsFit.DbMsId = (mainGutter.Kit as DbGcMountSystem).DbId;
            scsFit.GutterLabel = mainGutter.Label;
            // The arm sizes are stored on the fitting so that GetTriple, GetCross and the cover
            // lookups can later match catalogue parts against them.
            scsFit.ArmsSizes = sizes;

            //выставляем привязку к базе данных
            scsFit.GenerateTitleName();
            scsFit.Modify();
        }

        /// <summary>
        ///     Установка фитинга углового плоского в заданном уровне лотков кабельных
        /// </summary>
        /// <param name="fData">Информация по лоткам кабельным примыкающим к фитингу</param>
        /// <param name="level">Информация для уровня лотка</param>
        /// <param name="oldFittings">Существующие фитинги</param>
        private void AttachGutterPlainAngle(FittingData fData, LevelGutterData level,
            List<ScsGcFitting> oldFittings)
        {
            // The flat bend path uses exactly the first two branches of the level.
            GutterBranch b1 = level.Branches[0];
            GutterBranch b2 = level.Branches[1];

            // Both branches must carry the same number of gutters; one bend is then placed for
            // each gutter of the first branch.
            if (b1.Gutters.Count != b2.Gutters.Count) return;

            Point3d v1 = b1.Arm.Direction;
            // Zero-length arm directions are rejected before any angle is computed between them.
            if (v1.Length() == 0) return;
            Point3d v2 = b2.Arm.Direction;
            if (v2.Length() == 0) return;

            // GetBendType classifies the angle between the arm directions, and an angle it cannot
            // classify leaves the level without bends. Only the raw angle is stored; LinkBend
            // classifies it again later.
            double angle = Point3d.MathSrv.angleToVector(b1.Arm.Direction, b2.Arm.Direction);
            ScsBendTypeEnum bendType;
            if (!ScsCanalAutoLink.GetBendType(angle, out bendType)) return;

            // Each gutter's own kit supplies DbMsId, so bends on one level can refer to different
            // mount systems.
            foreach (DbGcSystemGutter gtr in b1.Gutters)
            {
                ScsGcFitting scsFit = GetFitting(fData.Fitting, oldFittings);
                scsFit.FittingType = ScsGutterFittingTypeEnum.BEND;
                scsFit.DbMsId = (gtr.Kit as DbGcMountSystem).DbId;
                scsFit.GutterLabel = gtr.Label;
                scsFit.Angle = angle;

                //выставляем привязку к базе данных
                scsFit.GenerateTitleName();
                scsFit.Modify();
            }
        }

        /// <summary>
        ///     Удалить старые фитинги
        /// </summary>
        /// <param name="oldFittings">Старые фитинга, которые нужно удалить</param>
        private void RemoveOldFittings(List<ScsGcFitting> oldFittings)
        {
            // Deletes every fitting still in the pool, that is, each one GetFitting did not hand
            // out during this run.
            foreach (ScsGcFitting fit in oldFittings)
                fit.Delete();
        }

        /// <summary>
        ///     получить фитинс для установки на трассу
        /// </summary>
        /// <param name="scsFitting">фитинг</param>
        /// <param name="oldFitting">существующие фитинги</param>
        private ScsGcFitting GetFitting(AcadObject scsFitting, List<ScsGcFitting> oldFitting)
        {
            // Takes the first pooled fitting and removes it from the list, so it is neither handed
            // out twice nor deleted by RemoveOldFittings. A new child of the given object is
            // created only when the pool is empty.
            if (oldFitting.Count > 0)
            {
                ScsGcFitting fitting = oldFitting[0];
                oldFitting.RemoveAt(0);
                return fitting;
            }

            return ScsCanalAutoLink.CreateNewFitting<ScsGcFitting>(scsFitting);
        }

        /// <summary>
        ///     Получить коллекцию объектов оборудования для фитинга
        /// </summary>
        /// <param name="scsGcFitting">информация о фитинге</param>
        /// <param name="ms">Монтажная система</param>
        /// <returns>Коллекция объектов оборудования для фитинга</returns>
        public IEnumerable<IDbSpecificationObject> GetFittingDbObjects(ScsGcFitting scsGcFitting,
            DbGcMountSystem ms)
        {
            // The result is always a list, never null; every case without a matching part returns
            // it empty.
            List<IDbSpecificationObject> objects = new List<IDbSpecificationObject>();

            // The gutter is found by the label stored on the fitting; when that gutter has no
            // fitting data, an empty list is returned.
            DbGcSystemGutter gInfo = ms.GetGutter(scsGcFitting.GutterLabel);
            if (gInfo.GutterFittings == null) return objects;

            // When the parent fitting is of CUSTOM type, the catalogue selection is bypassed and a
            // single new object carrying the fitting's own DbId is returned instead.
            ScsFitting fitting = scsGcFitting.ParentObject as ScsFitting;
            bool isCustom = fitting != null && fitting.FittingType == ScsFittingTypeEnum.CUSTOM;

            if (!isCustom)
            {
                // OTHER, JOINT, COLLAR and both passage types add nothing. A value not listed in
                // the switch throws ArgumentOutOfRangeException.
                switch (scsGcFitting.FittingType)
                {
                    case ScsGutterFittingTypeEnum.OTHER:
                        break;
                    case ScsGutterFittingTypeEnum.JOINT:
                        break;
                    case ScsGutterFittingTypeEnum.COLLAR:
                        break;
                    case ScsGutterFittingTypeEnum.HORIZONTAL_PASSAGE:
                        break;
                    case ScsGutterFittingTypeEnum.VERTICAL_PASSAGE:
                        break;
                    case ScsGutterFittingTypeEnum.BEND:
                        objects.AddRange(LinkBend(scsGcFitting, gInfo));
                        break;
                    case ScsGutterFittingTypeEnum.VERTICAL_BEND_INNER:
                        objects.AddRange(LinkVerticalInnerBend(scsGcFitting, gInfo));
                        break;
                    case ScsGutterFittingTypeEnum.TRIPLE:
                        objects.AddRange(LinkTripleU(scsGcFitting, gInfo));
                        break;
                    case ScsGutterFittingTypeEnum.CROSS:
                        objects.AddRange(LinkCrossU(scsGcFitting, gInfo));
                        break;
                    case ScsGutterFittingTypeEnum.VERTICAL_BEND_OUTER:
                        objects.AddRange(LinkVerticalOuterBend(scsGcFitting, gInfo));
                        break;
                    case ScsGutterFittingTypeEnum.CORK:
                        objects.AddRange(LinkCork(scsGcFitting, gInfo));
                        break;
                    case ScsGutterFittingTypeEnum.VERTICAL_BENT_UNIVERSE:
                        objects.AddRange(LinkVerticalUniverseBend(scsGcFitting, gInfo));
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                // The custom entry copies only the DbId into a fresh object, so it names the
                // catalogue item without carrying the placed fitting's other settings.
                ScsGcFitting custom = new ScsGcFitting {DbId = scsGcFitting.DbId};
                objects.Add(custom);
            }

            return objects;
        }

        /// <summary>
        ///     подобрать Тройник U для фитинга
        /// </summary>
        /// <param name="scsGcFitting">информация по фитингу</param>
        /// <param name="gutter">Информация о лотке внутренний</param>
        /// <returns>Коллекция подобранных объектов</returns>
        private IEnumerable<IDbSpecificationObject> LinkTripleU(ScsGcFitting scsGcFitting,
            DbGcSystemGutter gutter)
        {
            List<IDbSpecificationObject> objects = new List<IDbSpecificationObject>();

            if (null == gutter.Configuration) return objects;

            // A Y tee takes precedence when the arm sizes call for one, the Y configuration is in
            // use and the catalogue has a Y tee; the U branch below is then skipped and
            // LinkTripleY decides.
            bool isYtype = false;
            if (scsGcFitting.ArmsSizes.IsYType
                && gutter.Configuration.TripleY.IsUse
                && gutter.GutterFittings.DbTripleY != null) isYtype = true;

            if (gutter.Configuration.TripleU.IsUse && !isYtype)
            {
                // A U tee is taken only when its configuration is both used and enabled and
                // GetTriple finds a part that matches the arm sizes; in every other case control
                // falls through to LinkTripleY.
                if (gutter.Configuration.TripleU.IsEnabled)
                {
                    DbScsGcFitting triple = GetTriple(scsGcFitting.ArmsSizes,
                        gutter.GutterFittings.DbTriplesU);

                    if (null != triple)
                    {
                        ScsGcFitting dTriple = new ScsGcFitting {DbId = triple.DbId};
                        objects.Add(dTriple);

                        // The utilities of the U configuration and the U-tee accessories go into
                        // the list together with the tee body.
                        objects.AddRange(
                            DbUtilityUnit.GetUtilities(gutter.Configuration.TripleU));
                        objects.AddRange(
                            DbGcMsAcceesoryWrp.GetAccesssories(gutter.GutterFittings.DbTripleUAcessories));

                        // A separate cover is looked up only for a tee that is not covered itself;
                        // if no cover matches, the tee is still returned without one.
                        if (!triple.IsCovered)
                        {
                            DbScsGcCoverUnit tCover = GetTripleCover(scsGcFitting.ArmsSizes,
                                gutter.GutterFittings.DbTripleUCovers);

                            if (null != tCover)
                            {
                                ScsGcCoverUnit dTripleCover = new ScsGcCoverUnit {DbId = tCover.DbId};
                                objects.Add(dTripleCover);
                            }
                        }

                        return objects;
                    }
                }
            }

            // Reached when the U tee is not chosen or no matching one exists, so the Y tee serves
            // as the fallback.
            return LinkTripleY(scsGcFitting, gutter);
        }

        /// <summary>
        ///     подобрать Тройник Y для фитинга
        /// </summary>
        /// <param name="scsGcFitting">информация по фитингу</param>
        /// <param name="gutter">Информация о лотке внутренний</param>
        /// <returns>Коллекция подобранных объектов</returns>
        private IEnumerable<IDbSpecificationObject> LinkTripleY(ScsGcFitting scsGcFitting,
            DbGcSystemGutter gutter)
        {
            List<IDbSpecificationObject> objects = new List<IDbSpecificationObject>();

            if (null == gutter.Configuration) return objects;

            // A disabled Y tee gives an empty list. When it is enabled but either unused or
            // missing from the catalogue, the utilities and accessories are still returned without
            // a tee body.
            if (!gutter.Configuration.TripleY.IsEnabled) return objects;

            if (gutter.Configuration.TripleY.IsUse && gutter.GutterFittings.DbTripleY != null)
            {
                ScsGcFitting dTripleY = new ScsGcFitting {DbId = gutter.GutterFittings.DbTripleY.DbId};
                objects.Add(dTripleY);

                // The cover is added only when the Y tee is uncovered and the catalogue has a
                // Y-tee cover.
                if (!gutter.GutterFittings.DbTripleY.IsCovered && gutter.GutterFittings.DbTripleYCover != null)
                {
                    ScsGcCoverUnit dTripleYCover = new ScsGcCoverUnit
                    {DbId = gutter.GutterFittings.DbTripleYCover.DbId};
                    objects.Add(dTripleYCover);
                }
            }

            objects.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.TripleY));
            objects.AddRange(
                DbGcMsAcceesoryWrp.GetAccesssories(gutter.GutterFittings.DbTripleYAcessories));

            return objects;
        }


        /// <summary>
        ///     подобрать крестовину для фитинга
        /// </summary>
        /// <param name="scsGcFitting">информация по фитингу</param>
        /// <param name="gutter">Информация о лотке внутренний</param>
        /// <returns>Коллекция подобранных объектов</returns>
        private IEnumerable<IDbSpecificationObject> LinkCrossU(ScsGcFitting scsGcFitting,
            DbGcSystemGutter gutter)
        {
            List<IDbSpecificationObject> objects = new List<IDbSpecificationObject>();

            if (null == gutter.Configuration) return objects;

            // The U cross follows the same rules as the U tee but has no Y precedence check: it is
            // tried first, and LinkCrossY is the fallback.
            if (gutter.Configuration.CrossU.IsUse)
            {
                if (gutter.Configuration.CrossU.IsEnabled)
                {
                    DbScsGcFitting cross = GetCross(scsGcFitting.ArmsSizes,
                        gutter.GutterFittings.DbCrossesU);

                    if (null != cross)
                    {
                        ScsGcFitting dCross = new ScsGcFitting {DbId = cross.DbId};
                        objects.Add(dCross);

                        objects.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.CrossU));
                        objects.AddRange(
                            DbGcMsAcceesoryWrp.GetAccesssories(gutter.GutterFittings.DbCrossUAcessories));

                        if (!cross.IsCovered)
                        {
                            // The cross cover is chosen through GetTripleCover, whose first-width
                            // check also accepts -1 as a match for any width.
                            DbScsGcCoverUnit cCover = GetTripleCover(scsGcFitting.ArmsSizes,
                                gutter.GutterFittings.DbCrossUCovers);

                            if (null != cCover)
                            {
                                ScsGcCoverUnit dCrossCover = new ScsGcCoverUnit {DbId = cCover.DbId};
                                objects.Add(dCrossCover);
                            }
                        }

                        return objects;
                    }
                }
            }

            // Reached when the U cross is unused, disabled or has no part matching the arm sizes.
            return LinkCrossY(scsGcFitting, gutter);
        }

        /// <summary>
        ///     подобрать Крестовину Y
        /// </summary>
        /// <param name="scsGcFitting">фитинг</param>
        /// <param name="gutter">лоток кабельный</param>
        private IEnumerable<IDbSpecificationObject> LinkCrossY(ScsGcFitting scsGcFitting,
            DbGcSystemGutter gutter)
        {
            List<IDbSpecificationObject> objects = new List<IDbSpecificationObject>();

            if (null == gutter.Configuration) return objects;

            // A disabled Y cross gives an empty list; an enabled one always returns its utilities
            // and accessories, with the cross body only when it is used and present in the
            // catalogue.
            if (!gutter.Configuration.CrossY.IsEnabled) return objects;

            if (gutter.Configuration.CrossY.IsUse && gutter.GutterFittings.DbCrosseY != null)
            {
                ScsGcFitting dCrossY = new ScsGcFitting {DbId = gutter.GutterFittings.DbCrosseY.DbId};
                objects.Add(dCrossY);

                if (!gutter.GutterFittings.DbCrosseY.IsCovered && gutter.GutterFittings.DbCrossYCover != null)
                {
                    ScsGcCoverUnit dCrossYCover = new ScsGcCoverUnit
                    {DbId = gutter.GutterFittings.DbCrossYCover.DbId};
                    objects.Add(dCrossYCover);
                }
            }

            objects.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.CrossY));
            objects.AddRange(
                DbGcMsAcceesoryWrp.GetAccesssories(gutter.GutterFittings.DbCrossYAcessories));

            return objects;
        }

        /// <summary>
        ///     получить тройник с соответствующими размерами
        /// </summary>
        /// <param name="sizes">требуемые размеры</param>
        /// <param name="triples">коллекция дб объектов - тройников</param>
        /// <returns>тройник, либо null в случае, если тройник не найден</returns>
        public DbScsGcFitting GetTriple(
            FittingArmSizes sizes, List<DbScsGcFitting> triples)
        {
            // Holds the fallback choice, a tee whose main branch accepts any size through -1; it
            // is returned only if no fully specified tee matches.
            DbScsGcFitting triple = null;

            foreach (DbScsGcFitting t in triples)
            {
                bool isAnyMain = false;

                // A value of -1 in a main-branch dimension acts as a wildcard; a concrete value
                // must equal the largest depth or width among the arm sizes.
                if (t.HeightMainBranch != -1)
                {
                    if (t.HeightMainBranch != sizes.MaxD) continue;
                }
                else isAnyMain = true;

                if (t.WidthMainBranch != -1)
                {
                    if (t.WidthMainBranch != sizes.MaxW) continue;
                }
                else isAnyMain = true;

                // The outgoing branch must match the smallest depth and width exactly. Example:
                // sizes 100/200 main and 50/100 out. A tee listed as -1/200 with 50/100 is kept as
                // the fallback, while 100/200 with 50/100 is returned at once. Among several
                // wildcard matches the last one wins.
                if (t.HeightOutBranch == sizes.MinD && t.WidthOutBranch == sizes.MinW)
                {
                    if (isAnyMain) triple = t;
                    else return t;
                }
            }
            return triple;
        }

        /// <summary>
        ///     получить крышку тройника с соответствующими размерами
        /// </summary>
        /// <param name="sizes">требуемые размеры</param>
        /// <param name="covers">коллекция дб объектов - тройников</param>
        /// <returns>крышка для тройника, либо null в случае, если тройник не найден</returns>
        public DbScsGcCoverUnit GetTripleCover(
            FittingArmSizes sizes, List<DbScsGcCoverUnit> covers)
        {
            // Returns the first cover whose first width is -1 or equals the largest width and
            // whose second width equals the smallest width; null when no cover matches.
            foreach (DbScsGcCoverUnit t in covers)
            {
                if (t.CoverWidth1 == -1 || t.CoverWidth1 == sizes.MaxW)
                {
                    if (t.CoverWidth2 == sizes.MinW) return t;
                }
            }

            return null;
        }

        /// <summary>
        ///     получить крестовину с соответствующими размерами
        /// </summary>
        /// <param name="sizes">требуемые размеры</param>
        /// <param name="crosses">коллекция дб объектов - крестовин</param>
        /// <returns>Крестовина, либо null в случае, если крестовина не найдена</returns>
        public DbScsGcFitting GetCross(
            FittingArmSizes sizes, List<DbScsGcFitting> crosses)
        {
            // All four branch dimensions must match exactly, with no wildcard; the first matching
            // cross in list order is returned.
            foreach (DbScsGcFitting t in crosses)
            {
                if (t.Height1Branch == sizes.MaxD
                    && t.Width1Branch == sizes.MaxW
                    && t.Height2Branch == sizes.MinD
                    && t.Width2Branch == sizes.MinW)
                    return t;
            }

            return null;
        }

        /// <summary>
        ///     получить крышку крестовины с соответствующими размерами
        /// </summary>
        /// <param name="sizes">требуемые размеры</param>
        /// <param name="covers">коллекция дб объектов - тройников</param>
        /// <returns>крышка для крестовины, либо null в случае, если крестовина не найдена</returns>
        public DbScsGcCoverUnit GetCrossCover(
            FittingArmSizes sizes, List<DbScsGcCoverUnit> covers)
        {
            // Both cover widths must match exactly; the first match in list order wins, and null
            // is returned otherwise.
            foreach (DbScsGcCoverUnit t in covers)
            {
                if (t.CoverWidth1 == sizes.MaxW && t.CoverWidth2 == sizes.MinW) return t;
            }

            return null;
        }


        /// <summary>
        ///     подобрать поворот плоский для фитинга
        /// </summary>
        /// <param name="scsGcFitting">информация по фитингу</param>
        /// <param name="gutter">Информация о лотке внутренний</param>
        /// <returns>Коллекция подобранных объектов</returns>
        private IEnumerable<IDbSpecificationObject> LinkBend(ScsGcFitting scsGcFitting,
            DbGcSystemGutter gutter)
        {
            ScsBendTypeEnum bendType;
            // The stored angle is classified again here; an angle that GetBendType rejects gives
            // an empty list.
            if (!ScsCanalAutoLink.GetBendType(scsGcFitting.Angle, out bendType))
                return new List<IDbSpecificationObject>();

            List<IDbSpecificationObject> objects = new List<IDbSpecificationObject>();
            // Each bend type tries its own part first and falls back step by step: DIRECT goes to
            // optional, ANGLE_45 to 0–45 and then optional, OPTIONAL_0_45 to optional. A step is
            // skipped only when the step before it returned an empty list.
            switch (bendType)
            {
                case ScsBendTypeEnum.DIRECT:
                    objects = LinkBend90(gutter);
                    // A non-empty result can consist of utilities or accessories alone without a
                    // bend body, and it still stops the fallback.
                    if (objects.Count != 0) return objects;

                    return LinkBendOptional(gutter);

                case ScsBendTypeEnum.ANGLE_45:
                    objects = LinkBend45(gutter);
                    if (objects.Count != 0) return objects;

                    objects = LinkBend0to45(gutter);
                    if (objects.Count != 0) return objects;

                    return LinkBendOptional(gutter);

                case ScsBendTypeEnum.OPTIONAL_0_45:
                    objects = LinkBend0to45(gutter);
                    if (objects.Count != 0) return objects;

                    return LinkBendOptional(gutter);

                case ScsBendTypeEnum.OPTIONAL:
                    return LinkBendOptional(gutter);

                default:
                    return new List<IDbSpecificationObject>();
            }
        }

        /// <summary>
        ///     Установка связи угловых (90 град) поворотов в соответствии с настройками конфигуратора
        /// </summary>
        /// <param name="gutter">текущий лоток</param>
        /// <returns>Список объектов для установки</returns>
        private List<IDbSpecificationObject> LinkBend90(DbGcSystemGutter gutter)
        {
            List<IDbSpecificationObject> objects = new List<IDbSpecificationObject>();
            if (null == gutter.Configuration) return objects;

            // A disabled 90-degree configuration returns an empty list so that LinkBend moves on
            // to the optional bend.
            if (!gutter.Configuration.HBend90.IsEnabled) return objects;

            if (gutter.Configuration.HBend90.IsUse && gutter.GutterFittings.DbBend != null)
            {
                ScsGcFitting dBend = new ScsGcFitting {DbId = gutter.GutterFittings.DbBend.DbId};
                objects.Add(dBend);

                // A cover is added only when the bend itself is uncovered and the catalogue has a
                // bend cover.
                if (!gutter.GutterFittings.DbBend.IsCovered && gutter.GutterFittings.DbBendCover != null)
                {
                    ScsGcCoverUnit dBendCover = new ScsGcCoverUnit
                    {DbId = gutter.GutterFittings.DbBendCover.DbId};
                    objects.Add(dBendCover);
                }
            }

            // Utilities and accessories are added whenever the configuration is enabled, even if
            // no bend body was added above.
            objects.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.HBend90));
            objects.AddRange(
                DbGcMsAcceesoryWrp.GetAccesssories(gutter.GutterFittings.DbBendAcessories));

            return objects;
        }

        /// <summary>
        ///     Установка связи угловых ( 45 град) поворотов в соответствии с настройками конфигуратора
        /// </summary>
        /// <param name="gutter">текущий лоток</param>
        /// <returns>Список объектов для установки</returns>
        private List<IDbSpecificationObject> LinkBend45(DbGcSystemGutter gutter)
        {
            List<IDbSpecificationObject> objects = new List<IDbSpecificationObject>();
            if (null == gutter.Configuration) return objects;

            // A disabled 45-degree configuration returns empty, which makes LinkBend try the 0–45
            // bend next.
            if (!gutter.Configuration.HBend45.IsEnabled) return objects;

            if (gutter.Configuration.HBend45.IsUse && gutter.GutterFittings.DbBendAngle45 != null)
            {
                ScsGcFitting dHBend45 = new ScsGcFitting {DbId = gutter.GutterFittings.DbBendAngle45.DbId};
                objects.Add(dHBend45);

                if (!gutter.GutterFittings.DbBendAngle45.IsCovered && gutter.GutterFittings.DbBendCoverAngle45 != null)
                {
                    ScsGcCoverUnit dHBend45Cover = new ScsGcCoverUnit
                    {DbId = gutter.GutterFittings.DbBendCoverAngle45.DbId};
                    objects.Add(dHBend45Cover);
                }
            }

            objects.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.HBend45));
            objects.AddRange(
                DbGcMsAcceesoryWrp.GetAccesssories(gutter.GutterFittings.DbBendAngle45Acessories));

            return objects;
        }

        /// <summary>
        ///     Установка связи угловых ( 0-45 град) поворотов в соответствии с настройками конфигуратора
        /// </summary>
        /// <param name="gutter">текущий лоток</param>
        /// <returns>Список объектов для установки</returns>
        private List<IDbSpecificationObject> LinkBend0to45(DbGcSystemGutter gutter)
        {
            List<IDbSpecificationObject> objects = new List<IDbSpecificationObject>();
            if (null == gutter.Configuration) return objects;

            // A disabled 0–45 configuration returns empty, which sends both the ANGLE_45 and
            // OPTIONAL_0_45 chains on to the optional bend.
            if (!gutter.Configuration.HBend0to45.IsEnabled) return objects;

            if (gutter.Configuration.HBend0to45.IsUse && gutter.GutterFittings.DbBendOptional45 != null)
            {
                ScsGcFitting dHBend0to45 = new ScsGcFitting {DbId = gutter.GutterFittings.DbBendOptional45.DbId};
                objects.Add(dHBend0to45);

                if (!gutter.GutterFittings.DbBendOptional45.IsCovered &&
                    gutter.GutterFittings.DbBendCoverOptional45 != null)
                {
                    ScsGcCoverUnit dHBend0to45Cover = new ScsGcCoverUnit
                    {DbId = gutter.GutterFittings.DbBendCoverOptional45.DbId};
                    objects.Add(dHBend0to45Cover);
                }
            }

            objects.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.HBend0to45));
            objects.AddRange(
                DbGcMsAcceesoryWrp.GetAccesssories(gutter.GutterFittings.DbBendOptional45Acessories));

            return objects;
        }


        /// <summary>
        ///     Установка связи угловых (опциональных) поворотов в соответствии с настройками конфигуратора
        /// </summary>
        /// <param name="gutter">текущий лоток</param>
        /// <returns>Список объектов для установки</returns>
        private IEnumerable<IDbSpecificationObject> LinkBendOptional(DbGcSystemGutter gutter)
        {
            List<IDbSpecificationObject> objects = new List<IDbSpecificationObject>();
            if (null == gutter.Configuration) return objects;

            // This is the last step of every fallback chain; an empty result here leaves the bend
            // with no catalogue items.
            if (!gutter.Configuration.HBend0to90.IsEnabled) return objects;

            if (gutter.Configuration.HBend0to90.IsUse && gutter.GutterFittings.DbBendOptional != null)
            {
                ScsGcFitting dHBend0to90 = new ScsGcFitting {DbId = gutter.GutterFittings.DbBendOptional.DbId};
                objects.Add(dHBend0to90);

                if (!gutter.GutterFittings.DbBendOptional.IsCovered && gutter.GutterFittings.DbBendCoverOptional != null)
                {
                    ScsGcCoverUnit dHBend0to90Cover = new ScsGcCoverUnit
                    {DbId = gutter.GutterFittings.DbBendCoverOptional.DbId};
                    objects.Add(dHBend0to90Cover);
                }
            }

            objects.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.HBend0to90));
            objects.AddRange(
                DbGcMsAcceesoryWrp.GetAccesssories(gutter.GutterFittings.DbBendOptionalAcessories));

            return objects;
        }


        /// <summary>
        ///     подобрать внутренний вертикальный поворот для фитинга
        /// </summary>
        /// <param name="scsGcFitting">информация по фитингу</param>
        /// <param name="gutter">Информация о лотке внутренний</param>
        /// <returns>Коллекция подобранных объектов</returns>
        private IEnumerable<IDbSpecificationObject> LinkVerticalInnerBend(ScsGcFitting scsGcFitting,
            DbGcSystemGutter gutter)
        {
            List<IDbSpecificationObject> objects = new List<IDbSpecificationObject>();

            if (null == gutter.Configuration) return objects;

            // The order differs from the flat bends: the used-and-present test comes first and
            // IsEnabled is checked only inside it, so a used but disabled inner bend returns an
            // empty list with no utilities.
            if (gutter.Configuration.VBendInner90.IsUse &&
                gutter.GutterFittings.DbVBendInnerAngle90 != null)
            {
                if (!gutter.Configuration.VBendInner90.IsEnabled) return objects;

                ScsGcFitting dVBendInner90 = new ScsGcFitting
                {DbId = gutter.GutterFittings.DbVBendInnerAngle90.DbId};
                objects.Add(dVBendInner90);

                if (!gutter.GutterFittings.DbVBendInnerAngle90.IsCovered &&
                    gutter.GutterFittings.DbVBendInnerCoverAngle90 != null)
                {
                    ScsGcCoverUnit dVBendInner90Cover = new ScsGcCoverUnit
                    {DbId = gutter.GutterFittings.DbVBendInnerCoverAngle90.DbId};
                    objects.Add(dVBendInner90Cover);
                }
            }
            else if (gutter.Configuration.VBendUniversal.IsUse &&
                     gutter.GutterFittings.DbVBendUniversal != null)
            {
                // When the inner bend is not usable but the universal bend is used and present,
                // the universal selection replaces this one entirely.
                return LinkVerticalUniverseBend(scsGcFitting, gutter);
            }

            // Also reached when neither bend is usable; only the inner-bend utilities and
            // accessories are returned then.
            objects.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.VBendInner90));
            objects.AddRange(
                DbGcMsAcceesoryWrp.GetAccesssories(gutter.GutterFittings.DbVBendInnerAngle90Acessories));

            return objects;
        }

        /// <summary>
        ///     подобрать внешний вертикальный поворот для фитинга
        /// </summary>
        /// <param name="scsGcFitting">информация по фитингу</param>
        /// <param name="gutter">Информация о лотке внутренний</param>
        /// <returns>Коллекция подобранных объектов</returns>
        private IEnumerable<IDbSpecificationObject> LinkVerticalOuterBend(ScsGcFitting scsGcFitting,
            DbGcSystemGutter gutter)
        {
            List<IDbSpecificationObject> objects = new List<IDbSpecificationObject>();

            if (null == gutter.Configuration) return objects;

            // Mirrors the inner bend: the disabled check sits inside the used-and-present branch,
            // and the universal bend is the alternative.
            if (gutter.Configuration.VBendOuter90.IsUse &&
                gutter.GutterFittings.DbVBendOuterAngle90 != null)
            {
                if (!gutter.Configuration.VBendOuter90.IsEnabled) return objects;

                ScsGcFitting dVBendOuter90 = new ScsGcFitting
                {DbId = gutter.GutterFittings.DbVBendOuterAngle90.DbId};
                objects.Add(dVBendOuter90);

                if (!gutter.GutterFittings.DbVBendOuterAngle90.IsCovered &&
                    gutter.GutterFittings.DbVBendOuterCoverAngle90 != null)
                {
                    ScsGcCoverUnit dVBendOuter90Cover = new ScsGcCoverUnit
                    {DbId = gutter.GutterFittings.DbVBendOuterCoverAngle90.DbId};
                    objects.Add(dVBendOuter90Cover);
                }
            }
            else if (gutter.Configuration.VBendUniversal.IsUse &&
                     gutter.GutterFittings.DbVBendUniversal != null)
            {
                // The universal bend's own list is returned as is, without the utilities or
                // accessories of the outer bend.
                return LinkVerticalUniverseBend(scsGcFitting, gutter);
            }

            objects.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.VBendOuter90));
            objects.AddRange(
                DbGcMsAcceesoryWrp.GetAccesssories(gutter.GutterFittings.DbVBendOuterAngle90Acessories));

            return objects;
        }

        /// <summary>
        ///     подобрать универсальный вертикальный поворот для фитинга
        /// </summary>
        /// <param name="scsGcFitting">информация по фитингу</param>
        /// <param name="gutter">Информация о лотке внутренний</param>
        /// <returns>Коллекция подобранных объектов</returns>
        private IEnumerable<IDbSpecificationObject> LinkVerticalUniverseBend(ScsGcFitting scsGcFitting,
            DbGcSystemGutter gutter)
        {
            List<IDbSpecificationObject> objects = new List<IDbSpecificationObject>();

            if (null == gutter.Configuration) return objects;

            // A disabled universal configuration returns empty; because both vertical bend methods
            // return this result directly, they return empty too in that case.
            if (!gutter.Configuration.VBendUniversal.IsEnabled) return objects;

            // The universal bend has no cover lookup; only the body, the utilities and the
            // accessories are returned.
            if (gutter.Configuration.VBendUniversal.IsUse && gutter.GutterFittings.DbVBendUniversal != null)
            {
                ScsGcFitting dVBendUniversal = new ScsGcFitting
                {DbId = gutter.GutterFittings.DbVBendUniversal.DbId};

                objects.Add(dVBendUniversal);
            }

            objects.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.VBendUniversal));
            objects.AddRange(
                DbGcMsAcceesoryWrp.GetAccesssories(gutter.GutterFittings.DbVBendUniversalAcessories));

            return objects;
        }

        /// <summary>
        ///     подобрать заглушку для фитинга
        /// </summary>
        /// <param name="scsGcFitting">информация по фитингу</param>
        /// <param name="gutter">Информация о лотке внутренний</param>
        /// <returns>Коллекция подобранных объектов</returns>
        private IEnumerable<IDbSpecificationObject> LinkCork(ScsGcFitting scsGcFitting,
            DbGcSystemGutter gutter)
        {
            List<IDbSpecificationObject> objects = new List<IDbSpecificationObject>();

            if (null == gutter.Configuration) return objects;

            // A disabled cork configuration gives an empty list even though AttachGutterCorks may
            // already have set a DbId on the fitting.
            if (!gutter.Configuration.Cork.IsEnabled) return objects;

            // A cork body is added only when the configuration uses it and the catalogue has one;
            // no cover is ever looked up for corks.
            if (gutter.Configuration.Cork.IsUse && gutter.GutterFittings.DbCork != null)
            {
                ScsGcFitting dCork = new ScsGcFitting {DbId = gutter.GutterFittings.DbCork.DbId};

                objects.Add(dCork);
            }

            objects.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.Cork));
            objects.AddRange(
                DbGcMsAcceesoryWrp.GetAccesssories(gutter.GutterFittings.DbCorkAcessories));

            return objects;
        }

        /// <summary>
        /// класс: информация по ветви лотка
        /// </summary>
        internal class GutterBranch
        {
            /// <summary>
            /// лотки кабельные на ветви
            /// </summary>
            public List<DbGcSystemGutter> Gutters
            {
                get { return _gutters; }
                set { _gutters = value; }
            }

            /// <summary>
            ///  Информация по ветви трассы, примыкающей к фитингу
            /// </summary>
            public FittingData.FittingArmData Arm { get; set; }

            /// <summary>
            /// Starts as an empty list, so AddArm can add the first gutter right after
            /// construction.
            /// </summary>
            private List<DbGcSystemGutter> _gutters = new List<DbGcSystemGutter>();
        }

        /// <summary>
        /// информация по уровню лотков
        /// </summary>
        internal class LevelGutterData
        {
            /// <summary>
            /// высота уровня
            /// </summary>
            public double LevelH { get; set; }

            /// <summary>
            /// ветви лотков
            /// </summary>
            public List<GutterBranch> Branches
            {
                get { return _branches; }
            }

            /// <summary>
            /// добавить лоток на ветвь
            /// </summary>
            /// <param name="gutter">лоток</param>
            /// <param name="arm">ветвь</param>
            public void AddArm(DbGcSystemGutter gutter, FittingData.FittingArmData arm)
            {
                // Branches are matched by canal: a gutter whose arm has the same canal as an
                // existing branch joins that branch, and otherwise a new branch is opened with
                // this arm.
                foreach (GutterBranch branch in Branches)
                {
                    if (branch.Arm.Canal == arm.Canal)
                    {
                        branch.Gutters.Add(gutter);
                        return;
                    }
                }

                GutterBranch newBr = new GutterBranch();
                newBr.Gutters.Add(gutter);
                newBr.Arm = arm;
                Branches.Add(newBr);
            }

            /// <summary>
            /// получить уровень
            /// </summary>
            /// <param name="levels">существующие уровни</param>
            /// <param name="levelH">высота</param>
            public static LevelGutterData GetLevel(List<LevelGutterData> levels, double levelH)
            {
                // The first existing level that lies less than 30 from the requested height is
                // returned, so the result depends on the order in which levels were created.
                // Example: with levels at 2650 and 2690, a request for 2670 returns 2650.
                foreach (LevelGutterData lvl in levels)
                {
                    double dif = lvl.LevelH - levelH;
                    if (dif < 0) dif *= -1;
                    if (dif < 30) return lvl;
                }

                // When no level is close enough, a new one at this exact height is added to the
                // shared list and serves as the reference for later requests.
                LevelGutterData newLvl = new LevelGutterData();
                newLvl.LevelH = levelH;
                levels.Add(newLvl);
                return newLvl;
            }

            /// <summary>
            /// Initialised empty and exposed through a getter only, so callers add branches to this
            /// list but cannot replace it.
            /// </summary>
            private List<GutterBranch> _branches = new List<GutterBranch>();
        }
    }
}
