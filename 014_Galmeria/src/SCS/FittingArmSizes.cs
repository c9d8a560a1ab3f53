/*
 * Works out the size range of a set of canals or gutters by keeping the largest and smallest width
 * and depth seen. FillSizes checks the list and dispatches on canal type to a tube pass or a cable
 * pass. FillGutterSizes is called directly with gutter records. Each pass seeds all its bounds
 * from the first item and widens them from the rest. A pass returns false as soon as an item fails
 * a check, and the bounds may then be partly updated. IsYType compares the bounds, so it is
 * meaningful only after a fill.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Platform;
using Galmeria.Acad;
using Galmeria.Kit;
using Galmeria.Data;
using Galmeria.Studio;
using Galmeria.SCS.DbObjects;
using static Galmeria.SCS.ScsWireCommonModule;
using Galmeria.Reflection;

namespace Galmeria.SCS
{
    public class FittingArmSizes
    {
        public double MaxW
        {
            get { return _maxW; }
            set { _maxW = value; }
        }
        public double MaxD
        {
            get { return _maxD; }
            set { _maxD = value; }
        }
        public double MinW
        {
            get { return _minW; }
            set { _minW = value; }
        }
        public double MinD
        {
            get { return _minD; }
            set { _minD = value; }
        }

        public bool FillSizes(List<ScsCanal> canalList, ScsCanalTypeEnum canalType)
        {
            // An empty list returns false before dispatch, so the bounds keep their previous
            // values, -1 on a new object.
            if (canalList.Count == 0 || canalType == ScsCanalTypeEnum.NONE)
            {
                return false;
            }

            switch (canalType)
            {
                case ScsCanalTypeEnum.CABLE:
                    return FillCableSizes(canalList);
                case ScsCanalTypeEnum.TUBE:
                    return FillTubeSizes(canalList);
                default:
                    // Any other value of canalType throws here instead of returning false.
                    throw new ArgumentOutOfRangeException("canalType");
            }
        }

        private bool FillTubeSizes(List<ScsCanal> canals)
        {
            // Tubes only set the width bounds. The depth bounds are untouched and keep earlier
            // values, -1 on a new object.
            bool fillByDefault = true;
            foreach (ScsCanal canal in canals)
            {
                if (canal.CanalType != ScsCanalTypeEnum.TUBE)
                {
                    return false;
                }

                ScsTubeCanal tubCanal = canal as ScsTubeCanal;
                if (tubCanal == null)
                {
                    return false;
                }

                DbScsTubeCanal db = tubCanal.Db.TubeCanal;
                if (db == null)
                    return false;
                // A DbId of -1 rejects the whole list, though earlier canals may already have
                // changed the bounds.
                if (db.DbId == -1)
                {
                    return false;
                }

                // Example: diameters 20, 32 and 16 give max=min=20 after the first canal, then max
                // 32, then min 16.
                if (fillByDefault)
                {
                    _maxW = db.InternalDiameter;
                    _minW = db.InternalDiameter;
                }
                else
                {
                    if (_maxW < db.InternalDiameter)
                    {
                        _maxW = db.InternalDiameter;
                    }
                    if (_minW > db.InternalDiameter)
                    {
                        _minW = db.InternalDiameter;
                    }
                }
                fillByDefault = false;
            }
            return true;
        }

        public bool FillGutterSizes(List<DbGcSystemGutter> gutters)
        {
            // Unlike the canal passes, gutters get no DbId or type check. An empty list returns
            // true with the bounds unchanged.
            bool fillByDefault = true;
            foreach (DbGcSystemGutter gutter in gutters)
            {
                DbScsGutterCanal db = gutter.Gutter;
                if (db == null)
                    return false;
                if (fillByDefault)
                {
                    // The depth bounds come from GutterHeight and the width bounds from
                    // GutterDepth.
                    _maxD = db.GutterHeight;
                    _maxW = db.GutterDepth;
                    _minD = db.GutterHeight;
                    _minW = db.GutterDepth;
                }
                else
                {
                    if (_maxD < db.GutterHeight)
                    {
                        _maxD = db.GutterHeight;
                    }
                    if (_maxW < db.GutterDepth)
                    {
                        _maxW = db.GutterDepth;
                    }

                    if (_minD > db.GutterHeight)
                    {
                        _minD = db.GutterHeight;
                    }
                    if (_minW > db.GutterDepth)
                    {
                        _minW = db.GutterDepth;
                    }
                }
                fillByDefault = false;
            }
            return true;
        }
        
        private bool FillCableSizes(List<ScsCanal> canals)
        {
            bool fillByDefault = true;

            if (canals == null)
            {
                return false;
            }

            foreach (ScsCanal canal in canals)
            {
                if (canal.CanalType != ScsCanalTypeEnum.CABLE)
                {
                    return false;
                }

                ScsCabelCanal cableCanal = canal as ScsCabelCanal;
                if (cableCanal == null)
                {
                    return false;
                }

                DbScsCabelCanal db = cableCanal.Db.CableCanal;
                // A missing db is rejected here, as on the tube path.
                if (db == null)
                    return false;
                if (db.DbId == -1)
                {
                    return false;
                }
                // Cable canals set both width and depth, from CabelWidth and CabelDepth.
                if (fillByDefault)
                {
                    _maxW = db.CabelWidth;
                    _maxD = db.CabelDepth;
                    _minW = db.CabelWidth;
                    _minD = db.CabelDepth;
                }
                else
                {
                    if (_maxW < db.CabelWidth)
                    {
                        _maxW = db.CabelWidth;
                    }
                    if (_maxD < db.CabelDepth)
                    {
                        _maxD = db.CabelDepth;
                    }

                    if (_minW > db.CabelWidth)
                    {
                        _minW = db.CabelWidth;
                    }
                    if (_minD > db.CabelDepth)
                    {
                        _minD = db.CabelDepth;
                    }
                }
                fillByDefault = false;
            }
            return true;
        }

        public bool IsYType
        {
            get
            {
                // Uses exact double equality. It is true when every item had the same size, and
                // also when no fill has run, since all four bounds are still -1. After a tube fill
                // on a new object both depth bounds are -1, so only the diameters decide.
                if (_maxD == _minD && _maxW == _minW)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// -1 means the bound has not been filled yet.
        /// </summary>
        private double _maxW = -1;
        private double _maxD = -1;
        private double _minW = -1;
        private double _minD = -1;
    }
}
