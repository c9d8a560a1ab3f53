/*
 * Builds extra specification items for cable channels. Lengths of derived ScsCanal objects are
 * summed per mount system, and partition lengths are summed per channel-space label.
 * CollectObjects clears the accumulated state, feeds each qualifying canal through AddCanal, and
 * then asks each mount system for the database objects that match the totals.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;

namespace Galmeria.SCS
{
    public class SpecCanalCollector:IExtraObjectCollector
    {
        #region IExtraObjectCollector Members

        /// <summary>
        /// Accumulation state shared between AddCanal and GetResultList. It is valid only within
        /// one CollectObjects call.
        /// </summary>
        private Dictionary<DbCanalMountSystem , CanalRecord> _dic = new Dictionary<DbCanalMountSystem, CanalRecord>();

        private class CanalRecord
        {
            public DbCanalMountSystem MS{get;set;}
            public double Length{get;set;}
            private Dictionary<string,double> _partitionData = new Dictionary<string, double>();
            public Dictionary<string, double> PartitionData
            {
                get { return _partitionData; }
            }

            #region Public methods

            /// <summary>
            /// Sums lengths per label. A repeated label adds to its existing total instead of
            /// creating a new entry.
            /// </summary>
            public void AddPartition(string canalLable, double length)
            {
                double d = 0.0;
                if (PartitionData.TryGetValue(canalLable, out d))
                {
                    PartitionData[canalLable] = d + length;
                }
                else
                {
                    PartitionData.Add(canalLable, length);
                }
            }

            #endregion
        }

        public List<IDbSpecificationObject> CollectObjects(List<IDbSpecificationObject> objList)
        {
            _dic.Clear();

            ScsCanal scsWire;
            foreach (IDbSpecificationObject obj in objList)
            {
                scsWire = obj as ScsCanal;
                if (scsWire != null)
                {
                    AddCanal(scsWire);
                }
            }
            return GetResultList();
        }
        #endregion

        private void AddCanal(ScsCanal canal)
        {
            // Canals without a positive DbId, not marked for specification, or without a mount
            // system contribute nothing.
            if (canal.DbId <= 0||canal.IsSpec==false)
            {
                return;
            }
            if (canal.Db == null)
            {
                return;
            }
            // Only subclasses are counted, so an instance of the exact base ScsCanal type is
            // skipped.
            if (canal.GetType() == typeof(ScsCanal))
            {
                return;
            }
            ITraceObject tr = canal.ParentObject as ITraceObject;
            // The parent trace length is divided by 1000 and multiplied by the channel count. For
            // example, a length of 5000 with CanalCount 2 adds 10.
            double canalLength = (tr.Length / 1000) * canal.CanalCount;
            CanalRecord rec = null;
            if (!_dic.TryGetValue(canal.Db, out rec))
            {
                rec = new CanalRecord(){MS=canal.Db,Length=canalLength};
                _dic.Add(canal.Db, rec);
            }
            else
            {
                rec.Length += canalLength;
            }
            //помимо всего этого накопим сведения по внутренним перегородкам
            CalculatePartition(rec, tr as IScsWireTraceSegment, tr.Length/1000);
        }

        private void CalculatePartition(CanalRecord rec, IScsWireTraceSegment scsWireTraceSegment,double length)
        {
            foreach (ScsCanalSpace sp in scsWireTraceSegment.CanalSpaces)
            {
                if (sp.IsSeparators && sp.SeparatorCount > 0)
                {
                    rec.AddPartition(sp.Label, length*sp.SeparatorCount);
                }
            }
        }

        private List<IDbSpecificationObject> GetResultList()
        {
            List<IDbSpecificationObject> specItems = new List<IDbSpecificationObject>();
            foreach (KeyValuePair<DbCanalMountSystem, CanalRecord> pair in _dic)
            {
                // LinkToDb is called before the mount system is asked for its objects. The length
                // totals come first, then one group of objects per partition label.
                pair.Key.LinkToDb();
                specItems.AddRange(pair.Key.GetDbObjects(pair.Value.Length));
                foreach (var partitionData in pair.Value.PartitionData)
                {
                    specItems.AddRange(pair.Key.GetPartitionDbObjects(partitionData.Key, partitionData.Value));
                }
            }
            return specItems;
        }
    }
}
