/*
 * Fills a cable canal mount system with the catalog fittings that match its canal. LinkToDbCc
 * gives the mount system a new CableCanalFittings and then runs one lookup per fitting kind, each
 * querying a database through DatabaseProxy with a predicate on type, series and size and writing
 * the result into that fittings object. Covers match by width only, partitions by height against
 * canal depth, triples by the size of their main branch, and the rest by series, depth and width.
 * Every lookup does nothing when the mount system has no CableCanal.
 */
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.SCS.DbObjects;
using Galmeria.Studio;
using Galmeria.Utils;

namespace Galmeria.SCS
{
    public class CcDbAdaptorService : CwComponent
    {
        public void LinkToDbCc(DbCcMountSystem mountSystem)
        {
            // Must run before the Link calls, which all write into CanalFittings; it also drops
            // the fittings set by any earlier call.
            mountSystem.CanalFittings = new CableCanalFittings();
            LinkCcCover(mountSystem);

            LinkCcPartition(mountSystem);

            LinkCcBend(mountSystem);

            LinkCcVerticalBend(mountSystem);

            LinkCcTriple(mountSystem);

            LinkCcCork(mountSystem);

            LinkCcJoint(mountSystem);
        }

        private void LinkCcJoint(DbCcMountSystem msCableCanal)
        {
            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            var dbJoint = DatabaseProxy.GetDb(typeof (DbScsCableFitting));
            // A joint must be of type JOINT, share the canal's series ignoring letter case, and
            // have exactly the canal's depth and width; for a canal 40 deep and 60 wide, a 40 by
            // 60 joint of the same series matches and a 40 by 80 one does not.
            var dbJoints = dbJoint.Select<DbScsCableFitting>(cableFitting =>
            {
                if (cableFitting.FittingType != ScsCableFittingTypeEnum.JOINT)
                {
                    return false;
                }
                if (
                    !StringUtils.IsEqualNoCase(cableFitting.DbSeries, msCableCanal.CableCanal.DbSeries))
                {
                    return false;
                }
                // Sizes are compared with !=, so only exact equality matches; no tolerance is
                // applied.
                if (cableFitting.Depth != msCableCanal.CableCanal.CabelDepth)
                {
                    return false;
                }
                if (cableFitting.Width != msCableCanal.CableCanal.CabelWidth)
                {
                    return false;
                }

                return true;
            });
            // When several joints match, the first element of the result array is used; with none,
            // DbJoint keeps whatever the new fittings object holds.
            if (dbJoints.Length > 0)
            {
                msCableCanal.CanalFittings.DbJoint = dbJoints[0];
            }
        }

        private void LinkCcCork(DbCcMountSystem msCableCanal)
        {
            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            var dbCork = DatabaseProxy.GetDb(typeof (DbScsCableFitting));
            // Corks use the same rule as joints with type CORK, and again only the first match is
            // kept.
            var dbCorks = dbCork.Select<DbScsCableFitting>(cableFitting =>
            {
                if (cableFitting.FittingType != ScsCableFittingTypeEnum.CORK)
                {
                    return false;
                }
                if (
                    !StringUtils.IsEqualNoCase(cableFitting.DbSeries, msCableCanal.CableCanal.DbSeries))
                {
                    return false;
                }
                if (cableFitting.Depth != msCableCanal.CableCanal.CabelDepth)
                {
                    return false;
                }
                if (cableFitting.Width != msCableCanal.CableCanal.CabelWidth)
                {
                    return false;
                }

                return true;
            });
            if (dbCorks.Length > 0)
            {
                msCableCanal.CanalFittings.DbCork = dbCorks[0];
            }


        }

        private void LinkCcTriple(DbCcMountSystem msCableCanal)
        {
            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            var dbTriple = DatabaseProxy.GetDb(typeof (DbScsCableFitting));
            // Triples are compared through WidthMainBranch and DepthMainBranch only, so the sizes
            // of other branches are not checked.
            var dbTriples = dbTriple.Select<DbScsCableFitting>(cableFitting =>
            {
                if (cableFitting.FittingType != ScsCableFittingTypeEnum.TRIPLE)
                {
                    return false;
                }
                if (
                    !StringUtils.IsEqualNoCase(cableFitting.DbSeries, msCableCanal.CableCanal.DbSeries))
                {
                    return false;
                }
                if (msCableCanal.CableCanal.CabelWidth != cableFitting.WidthMainBranch)
                {
                    return false;
                }
                if (msCableCanal.CableCanal.CabelDepth != cableFitting.DepthMainBranch)
                {
                    return false;
                }

                return true;
            });
            
            // Unlike the other kinds, every matching triple is added, so one canal can receive
            // several.
            msCableCanal.CanalFittings.DbTriples.AddRange(dbTriples);
        }

        private void LinkCcVerticalBend(DbCcMountSystem msCableCanal)
        {
            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            // A vertical bend is stored as two fittings, an inside angle and an outside angle,
            // each looked up on its own.
            LinkCcInsideAngle(msCableCanal);


            LinkCcOutsideAngle(msCableCanal);
        }

        private void LinkCcInsideAngle(DbCcMountSystem msCableCanal)
        {
            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            var dbInsideAngle = DatabaseProxy.GetDb(typeof(DbScsCableFitting));
            // Inside angles are matched by type INSIDE_ANGLE, series and exact depth and width;
            // the first match wins.
            var dbInsideAngles = dbInsideAngle.Select<DbScsCableFitting>(cableFitting =>
            {
                if (cableFitting.FittingType != ScsCableFittingTypeEnum.INSIDE_ANGLE)
                {
                    return false;
                }
                if (
                    !StringUtils.IsEqualNoCase(cableFitting.DbSeries, msCableCanal.CableCanal.DbSeries))
                {
                    return false;
                }
                if (cableFitting.Depth != msCableCanal.CableCanal.CabelDepth)
                {
                    return false;
                }
                if (cableFitting.Width != msCableCanal.CableCanal.CabelWidth)
                {
                    return false;
                }

                return true;
            });
            if (dbInsideAngles.Length > 0)
            {
                msCableCanal.CanalFittings.DbInsideAngle = dbInsideAngles[0];
            }
        }

        private void LinkCcOutsideAngle(DbCcMountSystem msCableCanal)
        {
            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            var dbOutsideAngle = DatabaseProxy.GetDb(typeof(DbScsCableFitting));
            // Same rule as the inside angle with type OUTSIDE_ANGLE; a missing outside angle
            // leaves DbOutsideAngle unset while the inside one may still be found.
            var dbOutsideAngles = dbOutsideAngle.Select<DbScsCableFitting>(cableFitting =>
            {
                if (cableFitting.FittingType != ScsCableFittingTypeEnum.OUTSIDE_ANGLE)
                {
                    return false;
                }
                if (
                    !StringUtils.IsEqualNoCase(cableFitting.DbSeries, msCableCanal.CableCanal.DbSeries))
                {
                    return false;
                }
                if (cableFitting.Depth != msCableCanal.CableCanal.CabelDepth)
                {
                    return false;
                }
                if (cableFitting.Width != msCableCanal.CableCanal.CabelWidth)
                {
                    return false;
                }

                return true;
            });
            if (dbOutsideAngles.Length > 0)
            {
                msCableCanal.CanalFittings.DbOutsideAngle = dbOutsideAngles[0];
            }
        }

        private void LinkCcBend(DbCcMountSystem msCableCanal)
        {
            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            var dbBend = DatabaseProxy.GetDb(typeof(DbScsCableFitting));
            // Plain bends are the PLAIN_ANGLE fittings with the canal's series, depth and width.
            var dbBends = dbBend.Select<DbScsCableFitting>(cableFitting =>
            {
                if (cableFitting.FittingType != ScsCableFittingTypeEnum.PLAIN_ANGLE)
                {
                    return false;
                }
                if (
                    !StringUtils.IsEqualNoCase(cableFitting.DbSeries, msCableCanal.CableCanal.DbSeries))
                {
                    return false;
                }
                if (cableFitting.Depth != msCableCanal.CableCanal.CabelDepth)
                {
                    return false;
                }
                if (cableFitting.Width != msCableCanal.CableCanal.CabelWidth)
                {
                    return false;
                }

                return true;
            });
            if (dbBends.Length > 0)
            {
                msCableCanal.CanalFittings.DbBend = dbBends[0];
            }
        }

        private void LinkCcPartition(DbCcMountSystem msCableCanal)
        {
            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            // Partitions come from their own table and match only on Height equal to the canal's
            // CabelDepth, with no series check, so a partition of any series can be chosen; a
            // canal 40 deep takes the first partition with Height 40.
            var dbPartition = DatabaseProxy.GetDb(typeof(DbCableCanalPartition));
            var dbPartitions = dbPartition.Select<DbCableCanalPartition>(supplement =>
            {
                if (supplement.Height != msCableCanal.CableCanal.CabelDepth)
                {
                    return false;
                }

                return true;
            });
            if (dbPartitions.Length > 0)
            {
                msCableCanal.CanalFittings.DbPartition = dbPartitions[0];
            }
        }

        private void LinkCcCover(DbCcMountSystem msCableCanal)
        {
            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            var dbSupplement = DatabaseProxy.GetDb(typeof(DbCableCanalCover));
            // Covers come from a separate table and match on CoverWidth equal to CabelWidth alone;
            // a canal 60 wide takes the first cover 60 wide, of any series.
            var dbSupplements = dbSupplement.Select<DbCableCanalCover>(supplement =>
            {
                if (supplement.CoverWidth != msCableCanal.CableCanal.CabelWidth)
                {
                    return false;
                }

                return true;
            });
            if (dbSupplements.Length > 0)
            {
                msCableCanal.CanalFittings.DbCover = dbSupplements[0];
            }
        }
    }
}
