/*
 * Matches each gutter of a mount system against catalogue records drawn from the gutter's own
 * DataSource, and stores the chosen items on a fresh SystemGutterFittings object. The chosen items
 * are covers, partitions, bends, triples, crosses, passages, joints, corks and the accessories of
 * each part. LinkToDbGc walks plains and their gutters and runs one Link method per fitting
 * family. Each Link method filters records by type, by case-insensitive series taken from the
 * gutter's Configuration, and by the gutter's depth, height or segment length. Single slots take
 * the first match or the nearest size, while list slots keep every match. GetAccessories and
 * GetAccessory resolve the configured accessories of each part, and LinkShelf is a separate public
 * lookup that returns one fastening record instead of storing it.
 */
using Galmeria.SCS.DbObjects;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using System.Collections.Generic;

using Galmeria.ModuleBase;

namespace Galmeria.SCS
{
    /// <summary>
    /// Holds no fields of its own, so every result lives on the gutter objects passed in, and
    /// calling LinkToDbGc again simply recomputes them.
    /// </summary>
    public class GcDbAdaptorService:CwComponent
    {
        // 6.4.6.2.	Установка всех подключенных типоразмеров в Систему в  соответствии с зависимостями
        public void LinkToDbGc(DbGcMountSystem mountSystem)
        {
            // Expects every child of the mount system to be a DbGcSystemPlain; within each plain
            // only the DbGcSystemGutter children are visited.
            foreach (DbGcSystemPlain plain in mountSystem.Children)
            { 
                foreach (DbGcSystemGutter gutter in plain.GetChildren<DbGcSystemGutter>())
                {
                    // A new fittings object is attached before the null check, so a gutter with no
                    // size or configuration still ends up with an empty fittings set instead of
                    // keeping results from an earlier run.
                    gutter.GutterFittings = new SystemGutterFittings(gutter);

                    // Every Link method below reads Gutter dimensions and Configuration parts
                    // without checking them for null, so this guard keeps them from dereferencing
                    // null.
                    if (gutter.Gutter == null || gutter.Configuration == null)
                        continue;

                    // Each Link call writes only its own slots on GutterFittings and reads nothing
                    // another call wrote, so reordering these calls does not change the result.
                    LinkCover(gutter);
                    LinkPartition(gutter);
                    LinkHBend(gutter);
                    LinkVBend(gutter);
                    LinkVBendUniversal(gutter);
                    LinkGcTriple(gutter);
                    LinkGcCross(gutter);
                    LinkGcPassage(gutter);
                    LinkGcJoint(gutter);
                    LinkGcCork(gutter);
                }
            }
        }

        /// <summary>
        /// Links the universal vertical bend; no cover is looked up for this family, only the
        /// fitting and its accessories.
        /// </summary>
        private void LinkVBendUniversal(DbGcSystemGutter systemGutter)
        {
            // Both slots are reset before the enabled check, so a disabled part leaves null and an
            // empty list rather than values from the previous fittings object.
            systemGutter.GutterFittings.DbVBendUniversal = null;
            systemGutter.GutterFittings.DbVBendUniversalAcessories = new List<DbGcMsAcceesoryWrp>();

            if (!systemGutter.Configuration.VBendUniversal.IsEnabled)
                return;

            // Keeps fittings whose type, series (compared with BendSeria, ignoring case), depth
            // and height all equal the gutter's values.
            DbScsGcFitting[] fittings = systemGutter.DataSource.Select<DbScsGcFitting>(delegate(DbScsGcFitting fitting)
            {
                if (fitting.FittingType != ScsGutterFittingTypeEnum.VERTICAL_BENT_UNIVERSE)
                    return false;

                if (!StringUtils.IsEqualNoCase(fitting.DbSeries, systemGutter.Configuration.VBendUniversal.BendSeria))
                    return false;

                if (fitting.Depth != systemGutter.Gutter.GutterDepth)
                    return false;

                if (fitting.Height != systemGutter.Gutter.GutterHeight)
                    return false;

                return true;
            });
            
            // When several records match, the first one returned by Select wins; with none, the
            // slot keeps the null set above.
            if (fittings.Length > 0)
            {
                systemGutter.GutterFittings.DbVBendUniversal = fittings[0];
            }

            // Accessories are resolved even when no fitting matched, so the accessory list does
            // not depend on finding the fitting.
            systemGutter.GutterFittings.DbVBendUniversalAcessories = GetAccessories(systemGutter, systemGutter.Configuration.VBendUniversal);
        }

        /// <summary>
        /// Follows the same pattern as the universal bend: exact type, CorkSeria, depth and height,
        /// first match kept, then accessories.
        /// </summary>
        private void LinkGcCork(DbGcSystemGutter msGutter)
        {
            msGutter.GutterFittings.DbCork = null;

            msGutter.GutterFittings.DbCorkAcessories = new List<DbGcMsAcceesoryWrp>();

            // A disabled Cork part returns here with a null fitting and an empty accessory list.
            if (!msGutter.Configuration.Cork.IsEnabled)
                return;

            DbScsGcFitting[] fittings = msGutter.DataSource.Select<DbScsGcFitting>(delegate(DbScsGcFitting fitting)
            {
                if (fitting.FittingType != ScsGutterFittingTypeEnum.CORK)
                    return false;

                if (!StringUtils.IsEqualNoCase(fitting.DbSeries, msGutter.Configuration.Cork.CorkSeria))
                    return false;

                if (fitting.Depth != msGutter.Gutter.GutterDepth)
                    return false;

                if (fitting.Height != msGutter.Gutter.GutterHeight)
                    return false;

                return true;
            });

            if (fittings.Length > 0)
            {
                msGutter.GutterFittings.DbCork = fittings[0];
            }

            msGutter.GutterFittings.DbCorkAcessories = GetAccessories(msGutter, msGutter.Configuration.Cork);
        }

        /// <summary>
        /// Joint selection differs from the other fittings because its height need not match
        /// exactly; the closest height that is not taller than the gutter wins.
        /// </summary>
        private void LinkGcJoint(DbGcSystemGutter msGutter)
        {
            msGutter.GutterFittings.DbJoint = null;

            msGutter.GutterFittings.DbJointAcessories = new List<DbGcMsAcceesoryWrp>();

            // A disabled Joint part leaves DbJoint null and the accessory list empty.
            if (!msGutter.Configuration.Joint.IsEnabled)
                return;

            DbScsGcFitting[] fittings = msGutter.DataSource.Select<DbScsGcFitting>(delegate(DbScsGcFitting fitting)
            {
                if (fitting.FittingType != ScsGutterFittingTypeEnum.JOINT)
                    return false;

                if (!StringUtils.IsEqualNoCase(fitting.DbSeries, msGutter.Configuration.Joint.JointSeria))
                    return false;

                if (fitting.Depth != msGutter.Gutter.GutterDepth)
                    return false;

                // Only joints no taller than the gutter pass, so a gutter of height 100 accepts
                // joints of 60 or 80 but rejects 120.
                if (fitting.Height > msGutter.Gutter.GutterHeight)
                    return false;

                return true;
            });

            DbScsGcFitting subFitting = null;
            
            double subFittingValue = 0;

            double gutterHeight = msGutter.Gutter.GutterHeight;

            double currentValue = 0;
            
            // Finds the smallest gap between gutter height and joint height; since every candidate
            // is no taller than the gutter, this picks the tallest joint. Example: gutter height
            // 100 and candidates 60 then 80 give gaps 40 and 20, so the 80 joint is chosen.
            foreach (DbScsGcFitting fitting in fittings)
            {
                currentValue = gutterHeight - fitting.Height;
                if (currentValue < 0)
                    currentValue *= -1;

                // The first candidate seeds the best-so-far gap; later candidates replace it only
                // when strictly closer, so on a tie the earlier record is kept.
                if (subFitting == null)
                {
                    subFitting = fitting;

                    subFittingValue = currentValue;
                    if (subFittingValue < 0)
                        subFittingValue *= -1;
                }
                else if (currentValue < subFittingValue)
                {
                    subFitting = fitting;

                    subFittingValue = currentValue;
                }
            }

            // Stays null when no record passed the filter.
            msGutter.GutterFittings.DbJoint = subFitting;

            msGutter.GutterFittings.DbJointAcessories = GetAccessories(msGutter, msGutter.Configuration.Joint);
        }

        /// <summary>
        /// Horizontal passages are linked before vertical ones; the two write separate slots.
        /// </summary>
        private void LinkGcPassage(DbGcSystemGutter msGutter)
        {
            LinkHPassage(msGutter);

            LinkVPassage(msGutter);
        }

        private void LinkHPassage(DbGcSystemGutter msGutter)
        {
            // The passage and cover lists are cleared in place, whereas the accessory list is
            // replaced with a new instance.
            msGutter.GutterFittings.DbHPassages.Clear();
            msGutter.GutterFittings.DbHPassageCovers.Clear();
            msGutter.GutterFittings.DbHPassageAcessories = new List<DbGcMsAcceesoryWrp>();

            if (!msGutter.Configuration.HPassage.IsEnabled)
                return;

            // Passages are matched on their main branch only: WidthMainBranch is compared with the
            // gutter depth and HeightMainBranch with the gutter height.
            DbScsGcFitting[] fittings = msGutter.DataSource.Select<DbScsGcFitting>(delegate(DbScsGcFitting fitting)
            {
                if (fitting.FittingType != ScsGutterFittingTypeEnum.HORIZONTAL_PASSAGE)
                    return false;

                if (!StringUtils.IsEqualNoCase(fitting.DbSeries, msGutter.Configuration.HPassage.PassageSeria))
                    return false;

                if (fitting.WidthMainBranch != msGutter.Gutter.GutterDepth)
                    return false;

                if (fitting.HeightMainBranch != msGutter.Gutter.GutterHeight)
                    return false;

                return true;
            });

            // Every matching passage is kept, unlike the bend slots, which take only the first
            // match.
            msGutter.GutterFittings.DbHPassages.AddRange(fittings);

            // Passage covers are matched by cover type, the separate PassageCoverSeria and a width
            // equal to the gutter depth; height plays no part.
            DbScsGcCoverUnit[] supplements = msGutter.DataSource.Select<DbScsGcCoverUnit>(delegate(DbScsGcCoverUnit supplement)
            {
                if (supplement.CoverType != ScsGcCoverType.HORIZONTAL_PASSAGE)
                    return false;

                if (!StringUtils.IsEqualNoCase(supplement.DbSeries, msGutter.Configuration.HPassage.PassageCoverSeria))
                    return false;

                if (supplement.CoverWidth != msGutter.Gutter.GutterDepth)
                    return false;

                return true;
            });

            msGutter.GutterFittings.DbHPassageCovers.AddRange(supplements);

            msGutter.GutterFittings.DbHPassageAcessories = GetAccessories(msGutter, msGutter.Configuration.HPassage);
        }

        /// <summary>
        /// Mirrors LinkHPassage, using the VERTICAL_PASSAGE fitting and cover types and the
        /// VPassage configuration part.
        /// </summary>
        private void LinkVPassage(DbGcSystemGutter msGutter)
        {
            msGutter.GutterFittings.DbVPassages.Clear();
            msGutter.GutterFittings.DbVPassageCovers.Clear();
            msGutter.GutterFittings.DbVPassageAcessories = new List<DbGcMsAcceesoryWrp>();

            if (!msGutter.Configuration.VPassage.IsEnabled)
                return;

            DbScsGcFitting[] fittings = msGutter.DataSource.Select<DbScsGcFitting>(delegate(DbScsGcFitting fitting)
            {
                if (fitting.FittingType != ScsGutterFittingTypeEnum.VERTICAL_PASSAGE)
                    return false;

                if (!StringUtils.IsEqualNoCase(fitting.DbSeries, msGutter.Configuration.VPassage.PassageSeria))
                    return false;

                if (fitting.WidthMainBranch != msGutter.Gutter.GutterDepth)
                    return false;

                if (fitting.HeightMainBranch != msGutter.Gutter.GutterHeight)
                    return false;

                return true;
            });

            msGutter.GutterFittings.DbVPassages.AddRange(fittings);

            DbScsGcCoverUnit[] supplements = msGutter.DataSource.Select<DbScsGcCoverUnit>(delegate(DbScsGcCoverUnit supplement)
            {
                if (supplement.CoverType != ScsGcCoverType.VERTICAL_PASSAGE)
                    return false;

                if (!StringUtils.IsEqualNoCase(supplement.DbSeries, msGutter.Configuration.VPassage.PassageCoverSeria))
                    return false;

                if (supplement.CoverWidth != msGutter.Gutter.GutterDepth)
                    return false;

                return true;
            });

            msGutter.GutterFittings.DbVPassageCovers.AddRange(supplements);

            msGutter.GutterFittings.DbVPassageAcessories = GetAccessories(msGutter, msGutter.Configuration.VPassage);
        }

        /// <summary>
        /// Both cross variants select fittings of type CROSS; they differ in configured series and
        /// in how many branches must match the gutter.
        /// </summary>
        private void LinkGcCross(DbGcSystemGutter msGutter)
        {
            LinkCrossU(msGutter);

            LinkCrossY(msGutter);
        }

        private void LinkCrossY(DbGcSystemGutter msGutter)
        {
            msGutter.GutterFittings.DbCrosseY = null;
            msGutter.GutterFittings.DbCrossYCover = null;
            msGutter.GutterFittings.DbCrossYAcessories = new List<DbGcMsAcceesoryWrp>();

            if (!msGutter.Configuration.CrossY.IsEnabled)
                return;

            // A CrossY fitting must match the gutter on both branch 1 and branch 2, with each
            // width compared with the depth and each height with the height.
            DbScsGcFitting[] fittings = msGutter.DataSource.Select<DbScsGcFitting>(delegate(DbScsGcFitting fitting)
            {
                if (fitting.FittingType != ScsGutterFittingTypeEnum.CROSS)
                    return false;

                if (!StringUtils.IsEqualNoCase(fitting.DbSeries, msGutter.Configuration.CrossY.CrossSeria))
                    return false;

                if (fitting.Width1Branch != msGutter.Gutter.GutterDepth)
                    return false;

                if (fitting.Height1Branch != msGutter.Gutter.GutterHeight)
                    return false;

                if (fitting.Width2Branch != msGutter.Gutter.GutterDepth)
                    return false;

                if (fitting.Height2Branch != msGutter.Gutter.GutterHeight)
                    return false;

                return true;
            });

            // Only the first matching cross is stored for this variant, and null when none
            // matched.
            msGutter.GutterFittings.DbCrosseY = fittings.Length > 0 ? fittings[0] : null;

            // The cover must equal the gutter depth on both CoverWidth1 and CoverWidth2.
            DbScsGcCoverUnit[] supplements = msGutter.DataSource.Select<DbScsGcCoverUnit>(delegate(DbScsGcCoverUnit supplement)
            {
                if (supplement.CoverType != ScsGcCoverType.CROSS)
                    return false;

                if (!StringUtils.IsEqualNoCase(supplement.DbSeries, msGutter.Configuration.CrossY.CrossCoverSeria))
                    return false;

                if (supplement.CoverWidth1 != msGutter.Gutter.GutterDepth)
                    return false;

                if (supplement.CoverWidth2 != msGutter.Gutter.GutterDepth)
                    return false;

                return true;
            });

            msGutter.GutterFittings.DbCrossYCover = supplements.Length > 0 ? supplements[0] : null;

            msGutter.GutterFittings.DbCrossYAcessories = GetAccessories(msGutter, msGutter.Configuration.CrossY);
        }

        private void LinkCrossU(DbGcSystemGutter msGutter)
        {
            msGutter.GutterFittings.DbCrossesU.Clear();
            msGutter.GutterFittings.DbCrossUCovers.Clear();
            msGutter.GutterFittings.DbCrossUAcessories = new List<DbGcMsAcceesoryWrp>();

            if (!msGutter.Configuration.CrossU.IsEnabled)
                return;

            // Only branch 1 is checked here, so crosses whose second branch has any size are
            // accepted, and all of them go into DbCrossesU.
            DbScsGcFitting[] fittings = msGutter.DataSource.Select<DbScsGcFitting>(delegate(DbScsGcFitting fitting)
            {
                if (fitting.FittingType != ScsGutterFittingTypeEnum.CROSS)
                    return false;

                if (!StringUtils.IsEqualNoCase(fitting.DbSeries, msGutter.Configuration.CrossU.CrossSeria))
                    return false;

                if (fitting.Width1Branch != msGutter.Gutter.GutterDepth)
                    return false;

                if (fitting.Height1Branch != msGutter.Gutter.GutterHeight)
                    return false;

                return true;
            });

            msGutter.GutterFittings.DbCrossesU.AddRange(fittings);

            // Likewise only CoverWidth1 is compared, leaving CoverWidth2 free, and every match
            // goes into DbCrossUCovers.
            DbScsGcCoverUnit[] supplements = msGutter.DataSource.Select<DbScsGcCoverUnit>(delegate(DbScsGcCoverUnit supplement)
            {
                if (supplement.CoverType != ScsGcCoverType.CROSS)
                    return false;

                if (!StringUtils.IsEqualNoCase(supplement.DbSeries, msGutter.Configuration.CrossU.CrossCoverSeria))
                    return false;

                if (supplement.CoverWidth1 != msGutter.Gutter.GutterDepth)
                    return false;

                return true;
            });

            msGutter.GutterFittings.DbCrossUCovers.AddRange(supplements);

            msGutter.GutterFittings.DbCrossUAcessories = GetAccessories(msGutter, msGutter.Configuration.CrossU);
        }

        /// <summary>
        /// Triples are linked in Y then U order; the two variants share the TRIPLE type but write
        /// separate slots.
        /// </summary>
        private void LinkGcTriple(DbGcSystemGutter msGutter)
        {
            LinkTripleY(msGutter);

            LinkTripleU(msGutter);
        }

        private void LinkTripleY(DbGcSystemGutter msGutter)
        {
            msGutter.GutterFittings.DbTripleY = null;
            msGutter.GutterFittings.DbTripleYCover = null;
            msGutter.GutterFittings.DbTripleYAcessories = new List<DbGcMsAcceesoryWrp>();

            if (!msGutter.Configuration.TripleY.IsEnabled)
                return;

            DbScsGcFitting[] fittings = msGutter.DataSource.Select<DbScsGcFitting>(delegate(DbScsGcFitting fitting)
            {
                if (fitting.FittingType != ScsGutterFittingTypeEnum.TRIPLE)
                    return false;

                if (!StringUtils.IsEqualNoCase(fitting.DbSeries, msGutter.Configuration.TripleY.TripleSeria))
                    return false;

                // A WidthMainBranch of -1 acts as a wildcard and passes for any gutter depth; the
                // other three branch dimensions must equal the gutter's.
                if (fitting.WidthMainBranch != -1 && fitting.WidthMainBranch != msGutter.Gutter.GutterDepth)
                    return false;

                if (fitting.HeightMainBranch != msGutter.Gutter.GutterHeight)
                    return false;

                if (fitting.WidthOutBranch != msGutter.Gutter.GutterDepth)
                    return false;

                if (fitting.HeightOutBranch != msGutter.Gutter.GutterHeight)
                    return false;

                return true;
            });

            msGutter.GutterFittings.DbTripleY = fittings.Length > 0 ? fittings[0] : null;

            DbScsGcCoverUnit[] supplements = msGutter.DataSource.Select<DbScsGcCoverUnit>(delegate(DbScsGcCoverUnit supplement)
            {
                if (supplement.CoverType != ScsGcCoverType.TRIPLE)
                    return false;

                if (!StringUtils.IsEqualNoCase(supplement.DbSeries, msGutter.Configuration.TripleY.TripleCoverSeria))
                    return false;

                // A CoverWidth1 of -1 is likewise accepted for any depth, while CoverWidth2 must
                // equal the depth.
                if (supplement.CoverWidth1 != -1 && supplement.CoverWidth1 != msGutter.Gutter.GutterDepth)
                    return false;

                if (supplement.CoverWidth2 != msGutter.Gutter.GutterDepth)
                    return false;

                return true;
            });

            msGutter.GutterFittings.DbTripleYCover = supplements.Length > 0 ? supplements[0] : null;

            msGutter.GutterFittings.DbTripleYAcessories = GetAccessories(msGutter, msGutter.Configuration.TripleY);
        }

        private void LinkTripleU(DbGcSystemGutter msGutter)
        {
            msGutter.GutterFittings.DbTriplesU.Clear();
            msGutter.GutterFittings.DbTripleUCovers.Clear();
            msGutter.GutterFittings.DbTripleUAcessories = new List<DbGcMsAcceesoryWrp>();

            if (!msGutter.Configuration.TripleU.IsEnabled)
                return;

            DbScsGcFitting[] fittings = msGutter.DataSource.Select<DbScsGcFitting>(delegate(DbScsGcFitting fitting)
            {
                if (fitting.FittingType != ScsGutterFittingTypeEnum.TRIPLE)
                    return false;

                if (!StringUtils.IsEqualNoCase(fitting.DbSeries, msGutter.Configuration.TripleU.TripleSeria))
                    return false;

                // Both main-branch dimensions accept -1 as a wildcard and the outgoing branch is
                // not checked, so a record with -1 on both passes for every gutter of the series.
                if (fitting.WidthMainBranch != -1 && fitting.WidthMainBranch != msGutter.Gutter.GutterDepth)
                    return false;

                if (fitting.HeightMainBranch != -1 && fitting.HeightMainBranch != msGutter.Gutter.GutterHeight)
                    return false;

                return true;
            });

            // All matching triples are kept, not just the first.
            msGutter.GutterFittings.DbTriplesU.AddRange(fittings);

            DbScsGcCoverUnit[] supplements = msGutter.DataSource.Select<DbScsGcCoverUnit>(delegate(DbScsGcCoverUnit supplement)
            {
                if (supplement.CoverType != ScsGcCoverType.TRIPLE)
                    return false;

                if (!StringUtils.IsEqualNoCase(supplement.DbSeries, msGutter.Configuration.TripleU.TripleCoverSeria))
                    return false;

                // Only CoverWidth1 is tested, with -1 matching any depth, and every match is
                // stored.
                if (supplement.CoverWidth1 != -1 && supplement.CoverWidth1 != msGutter.Gutter.GutterDepth)
                    return false;

                return true;
            });

            msGutter.GutterFittings.DbTripleUCovers.AddRange(supplements);

            msGutter.GutterFittings.DbTripleUAcessories = GetAccessories(msGutter, msGutter.Configuration.TripleU);
        }

        /// <summary>
        /// Inner vertical bends are linked before outer ones; each writes its own slots.
        /// </summary>
        private void LinkVBend(DbGcSystemGutter msGutter)
        {
            LinkGcInnerVerticalBend(msGutter);
            LinkGcOuterVerticalBend(msGutter);
        }

        private void LinkGcOuterVerticalBend(DbGcSystemGutter msGutter)
        {
            #region OuterAngle90
            // Each region passes a different configuration part to the same helpers, and the
            // filters never look at an angle, so the configured series alone separates the 90, 45
            // and 0-to-90 records.
            DbScsGcFitting[] fittings = GetVBendOuterFittings(msGutter, msGutter.Configuration.VBendOuter90);

            // No slot is cleared beforehand; each is assigned its first match or null, which
            // overwrites any earlier value.
            msGutter.GutterFittings.DbVBendOuterAngle90 = fittings.Length > 0 ? fittings[0] : null;

            DbScsGcCoverUnit[] supplements = GetVBendOuterCover(msGutter, msGutter.Configuration.VBendOuter90);

            msGutter.GutterFittings.DbVBendOuterCoverAngle90 = supplements.Length > 0 ? supplements[0] : null;

            // GetAccessories returns an empty list for a disabled part, which keeps it in step
            // with the empty arrays the helpers return.
            msGutter.GutterFittings.DbVBendOuterAngle90Acessories = GetAccessories(msGutter, msGutter.Configuration.VBendOuter90);
            #endregion

            #region OuterAngle45
            fittings = GetVBendOuterFittings(msGutter, msGutter.Configuration.VBendOuter45);

            msGutter.GutterFittings.DbVBendOuterAngle45 = fittings.Length > 0 ? fittings[0] : null;

            supplements = GetVBendOuterCover(msGutter, msGutter.Configuration.VBendOuter45);

            msGutter.GutterFittings.DbVBendOuterCoverAngle45 = supplements.Length > 0 ? supplements[0] : null;

            msGutter.GutterFittings.DbVBendOuterAngle45Acessories = GetAccessories(msGutter, msGutter.Configuration.VBendOuter45);
            #endregion

            #region OuterAngle0To90
            fittings = GetVBendOuterFittings(msGutter, msGutter.Configuration.VBendOuter0to90);

            msGutter.GutterFittings.DbVBendOuterAngle0To90 = fittings.Length > 0 ? fittings[0] : null;

            supplements = GetVBendOuterCover(msGutter, msGutter.Configuration.VBendOuter0to90);

            msGutter.GutterFittings.DbVBendOuterCoverAngle0To90 = supplements.Length > 0 ? supplements[0] : null;

            msGutter.GutterFittings.DbVBendOuterAngle0To90Acessories = GetAccessories(msGutter, msGutter.Configuration.VBendOuter0to90); 
            #endregion
        }

        private DbScsGcCoverUnit[] GetVBendOuterCover(DbGcSystemGutter msGutter, DbGcVBendOuter vBend)
        {
            // A disabled part yields an empty array without querying the data source, and the
            // caller turns that into a null slot.
            if (!vBend.IsEnabled)
                return new DbScsGcCoverUnit[0];

            // Covers match on the VERTICAL_BEND_OUTER type, BendOuterCoverSeria and a width equal
            // to the gutter depth; cover height is not checked.
            return msGutter.DataSource.Select<DbScsGcCoverUnit>(delegate(DbScsGcCoverUnit supplement)
            {
                if (supplement.CoverType != ScsGcCoverType.VERTICAL_BEND_OUTER)
                    return false;

                if (!StringUtils.IsEqualNoCase(supplement.DbSeries, vBend.BendOuterCoverSeria))
                    return false;

                if (supplement.CoverWidth != msGutter.Gutter.GutterDepth)
                    return false;

                return true;
            });
        }

        private DbScsGcFitting[] GetVBendOuterFittings(DbGcSystemGutter msGutter, DbGcVBendOuter vBend)
        {
            if (!vBend.IsEnabled)
                return new DbScsGcFitting[0];

            // Fittings need exact depth and height matches, unlike the cover lookup, which checks
            // width only.
            return msGutter.DataSource.Select<DbScsGcFitting>(delegate(DbScsGcFitting fitting)
            {
                if (fitting.FittingType != ScsGutterFittingTypeEnum.VERTICAL_BEND_OUTER)
                    return false;

                if (!StringUtils.IsEqualNoCase(fitting.DbSeries, vBend.BendOuterSeria))
                    return false;

                if (fitting.Depth != msGutter.Gutter.GutterDepth)
                    return false;

                if (fitting.Height != msGutter.Gutter.GutterHeight)
                    return false;

                return true;
            });
        }

        private void LinkGcInnerVerticalBend(DbGcSystemGutter msGutter)
        {
            #region InnerAngle90
            // Uses the same three-region layout as the outer bends, with the inner configuration
            // parts and the VERTICAL_BEND_INNER types.
            DbScsGcFitting[] fittings = GetVBendInnerFittings(msGutter, msGutter.Configuration.VBendInner90);

            msGutter.GutterFittings.DbVBendInnerAngle90 = fittings.Length > 0 ? fittings[0] : null;

            DbScsGcCoverUnit[] supplements = GetVBendInnerCover(msGutter, msGutter.Configuration.VBendInner90);

            msGutter.GutterFittings.DbVBendInnerCoverAngle90 = supplements.Length > 0 ? supplements[0] : null;

            msGutter.GutterFittings.DbVBendInnerAngle90Acessories = GetAccessories(msGutter, msGutter.Configuration.VBendInner90);
            #endregion

            #region InnerAngle45
            fittings = GetVBendInnerFittings(msGutter, msGutter.Configuration.VBendInner45);

            msGutter.GutterFittings.DbVBendInnerAngle45 = fittings.Length > 0 ? fittings[0] : null;

            supplements = GetVBendInnerCover(msGutter, msGutter.Configuration.VBendInner45);

            msGutter.GutterFittings.DbVBendInnerCoverAngle45 = supplements.Length > 0 ? supplements[0] : null;

            msGutter.GutterFittings.DbVBendInnerAngle45Acessories = GetAccessories(msGutter, msGutter.Configuration.VBendInner45);
            #endregion

            #region InnerAngle0To90
            fittings = GetVBendInnerFittings(msGutter, msGutter.Configuration.VBendInner0to90);

            msGutter.GutterFittings.DbVBendInnerAngle0To90 = fittings.Length > 0 ? fittings[0] : null;

            supplements = GetVBendInnerCover(msGutter, msGutter.Configuration.VBendInner0to90);

            msGutter.GutterFittings.DbVBendInnerCoverAngle0To90 = supplements.Length > 0 ? supplements[0] : null;

            msGutter.GutterFittings.DbVBendInnerAngle0To90Acessories = GetAccessories(msGutter, msGutter.Configuration.VBendInner0to90); 
            #endregion
        }

        private DbScsGcCoverUnit[] GetVBendInnerCover(DbGcSystemGutter msGutter, DbGcVBendInner vBend)
        {
            // A disabled inner-bend part returns an empty array, which leaves its cover slot null.
            if (!vBend.IsEnabled)
                return new DbScsGcCoverUnit[0];

            return msGutter.DataSource.Select<DbScsGcCoverUnit>(delegate(DbScsGcCoverUnit supplement)
            {
                if (supplement.CoverType != ScsGcCoverType.VERTICAL_BEND_INNER)
                    return false;

                if (!StringUtils.IsEqualNoCase(supplement.DbSeries, vBend.BendInnerCoverSeria))
                    return false;

                if (supplement.CoverWidth != msGutter.Gutter.GutterDepth)
                    return false;

                return true;
            });
        }

        private DbScsGcFitting[] GetVBendInnerFittings(DbGcSystemGutter msGutter, DbGcVBendInner vBend)
        {
            if (!vBend.IsEnabled)
                return new DbScsGcFitting[0];

            // The series is compared with BendInnerSeria while the cover helper uses
            // BendInnerCoverSeria, so a fitting and its cover can come from different series.
            return msGutter.DataSource.Select<DbScsGcFitting>(delegate(DbScsGcFitting fitting)
            {
                if (fitting.FittingType != ScsGutterFittingTypeEnum.VERTICAL_BEND_INNER)
                    return false;

                if (!StringUtils.IsEqualNoCase(fitting.DbSeries, vBend.BendInnerSeria))
                    return false;

                if (fitting.Depth != msGutter.Gutter.GutterDepth)
                    return false;

                if (fitting.Height != msGutter.Gutter.GutterHeight)
                    return false;

                return true;
            });
        }

        private void LinkHBend(DbGcSystemGutter msGutter)
        {
            #region Angle90
            // Four horizontal-bend slots are filled from HBend90, HBend45, HBend0to90 and
            // HBend0to45; all four use the same BEND filters and differ only in the configuration
            // part passed in.
            DbScsGcFitting[] fittings = GetHBendFittings(msGutter, msGutter.Configuration.HBend90);

            // The slot is set to null before the lookup result is applied, so a missing match
            // clears any value left from earlier.
            msGutter.GutterFittings.DbBend = null;

            if (fittings.Length > 0 && msGutter.Configuration.HBend90.IsEnabled)
            {
                msGutter.GutterFittings.DbBend = fittings[0];
            }

            DbScsGcCoverUnit[] supplements = GetHBendCover(msGutter, msGutter.Configuration.HBend90);

            msGutter.GutterFittings.DbBendCover = null;

            if (supplements.Length > 0 && msGutter.Configuration.HBend90.IsEnabled)
            {
                msGutter.GutterFittings.DbBendCover = supplements[0];
            }

            msGutter.GutterFittings.DbBendAcessories = GetAccessories(msGutter, msGutter.Configuration.HBend90);
            #endregion

            #region Angle45
            // The Angle45 region writes DbBendAngle45 and DbBendCoverAngle45, which stay null when
            // no record matches.
            fittings = GetHBendFittings(msGutter, msGutter.Configuration.HBend45);

            msGutter.GutterFittings.DbBendAngle45 = null;

            if (fittings.Length > 0)
            {
                msGutter.GutterFittings.DbBendAngle45 = fittings[0];
            }

            supplements = GetHBendCover(msGutter, msGutter.Configuration.HBend45);

            msGutter.GutterFittings.DbBendCoverAngle45 = null;

            if (supplements.Length > 0)
            {
                msGutter.GutterFittings.DbBendCoverAngle45 = supplements[0];
            }
        
            msGutter.GutterFittings.DbBendAngle45Acessories = GetAccessories(msGutter, msGutter.Configuration.HBend45);
            #endregion

            #region AngleOptional
            // The optional regions use the conditional form but behave the same way: first match
            // or null, then accessories.
            fittings = GetHBendFittings(msGutter, msGutter.Configuration.HBend0to90);

            msGutter.GutterFittings.DbBendOptional = fittings.Length > 0 ? fittings[0] : null;

            supplements = GetHBendCover(msGutter, msGutter.Configuration.HBend0to90);

            msGutter.GutterFittings.DbBendCoverOptional = supplements.Length > 0 ? supplements[0] : null;
            
            msGutter.GutterFittings.DbBendOptionalAcessories = GetAccessories(msGutter, msGutter.Configuration.HBend0to90);
            #endregion

            #region AngleOptional45
            fittings = GetHBendFittings(msGutter, msGutter.Configuration.HBend0to45);

            msGutter.GutterFittings.DbBendOptional45 = fittings.Length > 0 ? fittings[0] : null;

            supplements = GetHBendCover(msGutter, msGutter.Configuration.HBend0to45);

            msGutter.GutterFittings.DbBendCoverOptional45 = supplements.Length > 0 ? supplements[0] : null;
            
            msGutter.GutterFittings.DbBendOptional45Acessories = GetAccessories(msGutter, msGutter.Configuration.HBend0to45);
            #endregion
        }

        private DbScsGcCoverUnit[] GetHBendCover(DbGcSystemGutter msGutter, DbGcHBend hBend)
        {
            if (!hBend.IsEnabled)
                return new DbScsGcCoverUnit[0];

            // Bend covers match on the BEND cover type, BendCoverSeria and a width equal to the
            // gutter depth only.
            return msGutter.DataSource.Select<DbScsGcCoverUnit>(delegate(DbScsGcCoverUnit supplement)
            {
                if (supplement.CoverType != ScsGcCoverType.BEND)
                    return false;

                if (!StringUtils.IsEqualNoCase(supplement.DbSeries, hBend.BendCoverSeria))
                    return false;

                if (supplement.CoverWidth != msGutter.Gutter.GutterDepth)
                    return false;

                return true;
            });
        }

        private DbScsGcFitting[] GetHBendFittings(DbGcSystemGutter msGutter, DbGcHBend hBend)
        {
            if (!hBend.IsEnabled)
                return new DbScsGcFitting[0];

            // Bend fittings need an exact BEND type, BendSeria, depth and height.
            return msGutter.DataSource.Select<DbScsGcFitting>(delegate(DbScsGcFitting fitting)
            {
                if (fitting.FittingType != ScsGutterFittingTypeEnum.BEND)
                    return false;

                if (!StringUtils.IsEqualNoCase(fitting.DbSeries, hBend.BendSeria))
                    return false;

                if (fitting.Depth != msGutter.Gutter.GutterDepth)
                    return false;

                if (fitting.Height != msGutter.Gutter.GutterHeight)
                    return false;

                return true;
            });
        }

        /// <summary>
        /// Has no IsEnabled check, so a partition is always searched for with the configured
        /// GutterPartitionSeria.
        /// </summary>
        private void LinkPartition(DbGcSystemGutter systemGutter)
        {
            //6.4.3.1.	Установка всех типоразмеров сплошной перегородки в Системе
            DbScsGutterPartition[] partitions = systemGutter.DataSource.Select<DbScsGutterPartition>(delegate(DbScsGutterPartition supplement)
            {
                // Candidates need the series and a height equal to the gutter height; width is not
                // considered.
                if (!StringUtils.IsEqualNoCase(supplement.DbSeries, systemGutter.Configuration.GutterPartition.GutterPartitionSeria))
                    return false;

                if (supplement.PartitionHeight != systemGutter.Gutter.GutterHeight)
                    return false;

                return true;
            });

            systemGutter.GutterFittings.DbGutterPartition = null;

            DbScsGutterPartition subPartition = null;
            
            double subPartitionValue = 0;

            double segLength = systemGutter.Gutter.SegLength;

            double currentValue = 0;

            // Picks the partition whose length is nearest to SegLength, whether above or below it.
            // Example: SegLength 2000 with lengths 1500, 2500 and 3000 gives gaps 500, 500 and
            // 1000; the tie keeps 1500 because a later record must be strictly closer.
            foreach (DbScsGutterPartition partition in partitions)
            {
                currentValue = partition.PartitionLength - segLength;
                if (currentValue < 0)
                    currentValue *= -1;

                if (subPartition == null)
                {
                    subPartition = partition;

                    subPartitionValue = currentValue;
                    if (subPartitionValue < 0)
                        subPartitionValue *= -1;
                }
                else if (currentValue < subPartitionValue)
                {
                    subPartition = partition;

                    subPartitionValue = currentValue;
                }
            }

            // Null when no partition of that series and height exists.
            systemGutter.GutterFittings.DbGutterPartition = subPartition;
        }

        /// <summary>
        /// Covers are picked the same way as partitions, but filtered by GutterCoverSeria and a
        /// cover width equal to the gutter depth, with no enabled check.
        /// </summary>
        private void LinkCover(DbGcSystemGutter systemGutter)
        {
            //6.4.3.2.	Установка всех типоразмеров крышек в Системе 
            DbScsGutterCover[] covers = systemGutter.DataSource.Select<DbScsGutterCover>(delegate(DbScsGutterCover cover)
            {
                if (!StringUtils.IsEqualNoCase(cover.DbSeries, systemGutter.Configuration.GutterSegment.GutterCoverSeria))
                    return false;

                if (cover.CoverWidth != systemGutter.Gutter.GutterDepth)
                    return false;
                    
                return true; 
            });

            systemGutter.GutterFittings.DbCover = null;

            DbScsGutterCover subCover = null;

            double subCoverValue = 0;

            double segLength = systemGutter.Gutter.SegLength;

            double currentValue = 0;

            // The nearest CoverLength to SegLength wins. Example: SegLength 3000 with covers of
            // 2000 and 3500 gives gaps 1000 and 500, so the 3500 cover is chosen even though it is
            // longer than the segment.
            foreach (DbScsGutterCover cover in covers)
            {
                currentValue = cover.CoverLength - segLength;
                
                if (currentValue < 0)
                    currentValue *= -1;

                if (subCover == null)
                {
                    subCover = cover;

                    subCoverValue = currentValue;
                    if (subCoverValue < 0)
                        subCoverValue *= -1;
                }
                else if (currentValue < subCoverValue)
                {
                    subCover = cover;

                    subCoverValue = currentValue;
                }
            }

            systemGutter.GutterFittings.DbCover = subCover;
        }

        /// <summary>
        /// Public lookup of one fastening record for a gutter; unlike the Link methods, it returns
        /// its result and writes nothing to the gutter.
        /// </summary>
        public DbScsGutterBolting LinkShelf(DbGcSystemGutter gutter, string seria, DbGcKnotLevelType type)
        {
            // Returns null for a gutter without a size, so callers must handle null both here and
            // when nothing matches.
            if(gutter.Gutter == null)
                return null;
            //6.4.3.3.	Установка креплений для коробов в Системе 
            //Значимые параметры для выбора типоразмера группового элемента - длина короба
            double gutterLength = gutter.Gutter.GutterDepth;

            // Each knot level type maps to a bolting type, and the console-based ones also map to
            // allowed console mount types; any other knot level type rejects every record, so the
            // method then returns null.
            DbScsGutterBolting[] bolts = gutter.DataSource.Select<DbScsGutterBolting>(delegate(DbScsGutterBolting bolting)
            {
                if (!StringUtils.IsEqualNoCase(bolting.DbSeries, seria))
                    return false;

                switch (type)
                {
                    // CONSOLE accepts console boltings mounted as POST, WALL or UNIVERSAL, and
                    // rejects every other mount type.
                    case DbGcKnotLevelType.CONSOLE:
                        if(bolting.СanalBoltingType != ScsGutterBoltingTypeEnum.CONSOLE)
                            return false;

                        switch (bolting.ConsoleMountType)
                        {
                            case ScsGcConsoleMountType.POST:
                            case ScsGcConsoleMountType.WALL:
                            case ScsGcConsoleMountType.UNIVERSAL:
                                break;
                            default:
                                return false;
                        } 
                        break;
                    case DbGcKnotLevelType.CROSSBAR:
                        if (bolting.СanalBoltingType != ScsGutterBoltingTypeEnum.CROSSBAR)
                            return false;
                        break;
                    case DbGcKnotLevelType.CRAMP:
                        if (bolting.СanalBoltingType != ScsGutterBoltingTypeEnum.CRAMP)
                            return false;
                        break;
                    // C_BRACKET also selects console boltings, but only those with the CELL mount
                    // type.
                    case DbGcKnotLevelType.C_BRACKET:
                        if (bolting.СanalBoltingType != ScsGutterBoltingTypeEnum.CONSOLE)
                            return false;

                        switch (bolting.ConsoleMountType)
                        {
                            case ScsGcConsoleMountType.CELL:
                                break;
                            default:
                                return false;
                        } 
                        break;
                    // L_BRACKET selects console boltings with the L_WALL mount type only.
                    case DbGcKnotLevelType.L_BRACKET:
                        if (bolting.СanalBoltingType != ScsGutterBoltingTypeEnum.CONSOLE)
                            return false;

                        switch (bolting.ConsoleMountType)
                        {
                            case ScsGcConsoleMountType.L_WALL:
                                break;
                            default:
                                return false;
                        } 
                        break;
                    default:
                        return false;
                }

                return true;
            });

            DbScsGutterBolting longerBolt = null;

            DbScsGutterBolting shorterBolt = null;

            double longerValue = 0;

            double shorterValue = 0;

            // Tracks two candidates: the shortest bolt whose Length is at least gutterLength, and
            // the longest bolt below it. A bolt of exactly gutterLength counts as long enough, and
            // strict comparisons keep the earlier record on equal lengths.
            foreach (DbScsGutterBolting bolt in bolts)
            {
                if (bolt.Length < gutterLength)                
                {
                    if (shorterBolt == null)
                    {
                        shorterBolt= bolt;
                        shorterValue = bolt.Length;
                    }
                    else if(bolt.Length > shorterValue)
                    {
                        shorterBolt = bolt;
                        shorterValue = bolt.Length;
                    }
                    continue;
                }

                if (longerBolt == null)
                {
                    longerBolt = bolt;
                    longerValue = bolt.Length;
                }
                else if (bolt.Length < longerValue)
                {
                    longerBolt = bolt;
                    longerValue = bolt.Length;
                }
            }

            // A bolt that reaches gutterLength is preferred, and only when none does is the
            // longest shorter one returned. Example: gutterLength 200 with lengths 150, 250 and
            // 300 returns 250; with only 100 and 150 it returns 150; with no records it returns
            // null.
            if(longerBolt != null)
                return longerBolt;

            return shorterBolt;
        }

        /// <summary>
        /// Builds one wrapper per DbGcMsAcceesory child of the part, and returns an empty list for
        /// a disabled part.
        /// </summary>
        private List<DbGcMsAcceesoryWrp> GetAccessories( DbGcSystemGutter msGutter, DbGcMsPart msPart)
        {
            List<DbGcMsAcceesoryWrp> wrps = new List<DbGcMsAcceesoryWrp>();

            if (!msPart.IsEnabled)
                return wrps;

            List<DbGcMsAcceesory> accesores = msPart.GetChildren<DbGcMsAcceesory>();
            DbGcMsAcceesoryWrp accesoryWrp;
            foreach (DbGcMsAcceesory accesory in accesores)
            {
                // GetAccessory returns null only for a null gutter, so otherwise every configured
                // accessory gets a wrapper even when no catalogue unit matched it.
                accesoryWrp = GetAccessory(msGutter, accesory);
                if (accesoryWrp != null)
                    wrps.Add(accesoryWrp);
            }
            return wrps;
        }

        private DbGcMsAcceesoryWrp GetAccessory(DbGcSystemGutter gutter, DbGcMsAcceesory accessory)
        {
            if (gutter == null)
                return null;

            // Units must match the accessory's series and DbOtherName, ignoring case; the unit's
            // select type then decides which gutter dimensions must also match.
            DbScsGcAccessoryUnit[] subAccessories = gutter.DataSource.Select<DbScsGcAccessoryUnit>(delegate(DbScsGcAccessoryUnit unit)
            {
                if (!StringUtils.IsEqualNoCase(unit.DbSeries, accessory.DbSeria))
                    return false;

                if (!StringUtils.IsEqualNoCase(unit.DbOtherName, accessory.DbOtherName))
                    return false;

                switch (unit.AccessorySelectType)
                {
                    // SEL_H, SEL_W_H and SEL_DELW_H require Height to equal the gutter height.
                    case DbGcMsAcceesorySelectType.SEL_H:
                    case DbGcMsAcceesorySelectType.SEL_W_H:
                    case DbGcMsAcceesorySelectType.SEL_DELW_H:
                        if (unit.Height != gutter.Gutter.GutterHeight)
                            return false;
                        break;
                }

                switch (unit.AccessorySelectType)
                {
                    // SEL_W_H and SEL_DELH_W require Width to equal the gutter depth. So SEL_W_H
                    // checks both dimensions, SEL_DELW_H and SEL_DELH_W check one each, and any
                    // other select type checks neither.
                    case DbGcMsAcceesorySelectType.SEL_W_H:
                    case DbGcMsAcceesorySelectType.SEL_DELH_W:
                        if (unit.Width != gutter.Gutter.GutterDepth)
                            return false;
                        break;
                }

                return true;
            });

            // The wrapper always carries the configured name and Count; its unit slots start null
            // and stay null when nothing matched.
            DbGcMsAcceesoryWrp wrp = new DbGcMsAcceesoryWrp();
            wrp.AcceesoryTypeName = accessory.DbOtherName;
            wrp.Count = accessory.Count;
            wrp.DbAccessory = null;
            wrp.DbAccessories = null;

            if (subAccessories.Length > 0)
            {
                DbScsGcAccessoryUnit unit = subAccessories[0];
                // Only the first matching unit's select type decides the storage. For SEL_DELW_H
                // or SEL_DELH_W, all matches are copied into DbAccessories; otherwise just the
                // first goes into DbAccessory.
                switch (unit.AccessorySelectType)
                {
                    case DbGcMsAcceesorySelectType.SEL_DELW_H:
                    case DbGcMsAcceesorySelectType.SEL_DELH_W:
                        wrp.DbAccessories = new List<DbScsGcAccessoryUnit>(subAccessories);
                        break;
                    default:
                        wrp.DbAccessory = subAccessories.Length > 0 ? subAccessories[0] : null;
                        break;
                }
            }

            return wrp;
        }
    }
}
