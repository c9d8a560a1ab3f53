/*
 * Groups the specification data of one building by floor id, creating floors on demand and
 * gathering their spec objects into one building-wide list.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Utils;
using Galmeria.WireCommon.Reports;
using Galmeria.ModuleBase;

namespace Galmeria.WireCommon.Reports
{
    /// <summary>
    /// Класс для спецификации строительных объектов - отдельное здание
    /// </summary>
    public class SpecificationBuilding
    {
        int _buildingId;

        public int BuildingId
        {
            get { return _buildingId; }
            set { _buildingId = value; }
        }

        public SpecificationFloor GetFloor(int floorId)
        {
            if (_floorList.ContainsKey(floorId))
                return _floorList[floorId];

            // A floor takes the building id when it is created; changing BuildingId later leaves
            // existing floors unchanged.
            SpecificationFloor floor = new SpecificationFloor();
            floor.BuildingId = _buildingId;
            floor.FloorId = floorId;
            _floorList.Add(floorId, floor);
            return floor;
        }

        public void CollectSpecData()
        {
            // The list is replaced on each call, so repeated calls do not duplicate entries;
            // floors are visited in ascending id order because _floorList is a SortedDictionary.
            _specObjects = new List<IDbSpecificationObject>();
            foreach (SpecificationFloor floor in _floorList.Values)
            {
                floor.CollectSpecData();
                _specObjects.AddRange(floor.SpecObjects);
            }
        }
        
        List<IDbSpecificationObject> _specObjects = new List<IDbSpecificationObject>();
        /// <summary> Специф. объекты на здание</summary>
        public List<IDbSpecificationObject> SpecObjects
        {
            get { return _specObjects; }
        }

        /// <summary>
        /// Keyed by floor id; GetFloor adds only ids that are not already present.
        /// </summary>
        SortedDictionary<int, SpecificationFloor> _floorList = new SortedDictionary<int, SpecificationFloor>();
        /// <summary> Список для спецификации по этажам</summary>
        public SortedDictionary<int, SpecificationFloor> FloorList
        {
            get { return _floorList; }
        }
    }
}
