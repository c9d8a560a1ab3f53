using System;
using System.Collections.Generic;
using Galmeria.SCS.CableGrooming;

namespace Galmeria.SCS
{
    /// <summary>
    /// Полка лотка и все кабеля помещённые на неё
    /// </summary>
    public class GroomingShelfGroup
    {
        List<GroomingCableGroup> _groups = new List<GroomingCableGroup>();

        /// <summary>
        /// Своды кабелей
        /// </summary>
        public List<GroomingCableGroup> Groups { get { return _groups; } }
    }

    /// <summary>
    /// Входящие в свод кабеля
    /// </summary>
    public class GroomingCableGroup : IComparer<ScsSegmentCable>
    {
        /// <summary>
        /// Название свода
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Тип свода
        /// </summary>
        public CableGroomingTypeEnum GroomingType { get; set; }

        /// <summary>
        /// Кабеля свода
        /// </summary>
        public List<ScsSegmentCable> Cables { get { return _cables; } }
        
        List<ScsSegmentCable> _cables = new List<ScsSegmentCable>();
        
        /// <summary>
        /// Сортировка кабелей по возрастанию диаметра
        /// </summary>
        public void Sort()
        {
            // List.Sort is not stable, so cables with equal diameters may change their relative
            // order on each call.
            Cables.Sort(this);
        }

        int System.Collections.Generic.IComparer<ScsSegmentCable>.Compare(ScsSegmentCable x, ScsSegmentCable y)
        {
            // Every cable must have a non-null Db, because both sides read Db.Diameter. The
            // comparison puts smaller diameters first.
            return x.Db.Diameter.CompareTo(y.Db.Diameter);
        }
    }
}
