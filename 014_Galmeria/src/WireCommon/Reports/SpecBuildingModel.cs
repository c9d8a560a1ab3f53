/*
 * Groups the nodes of a drawing net by building and floor for a specification report, then gathers
 * their specification objects into one flat list. InitializeReport runs three steps in a fixed
 * order: it scans the nodes into floor contours and unassigned objects, builds the building and
 * floor dictionary from those lists, and then asks each building and the unknown floor for their
 * objects. Each step reads only the fields the previous step filled, so the steps must not be
 * reordered.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Common.Nets;
using Galmeria.SCS;

namespace Galmeria.WireCommon.Reports
{
    /// <summary>
    /// Модель здания схемы
    /// </summary>
    public class SpecBuildingModel
    {
        public SortedDictionary<int, SpecificationBuilding> Buildings { get { return _buildDic; } }
        public SpecificationFloor UnknownFloor { get { return _unknownFloor; } }

        /// <summary>
        /// Инициализирует данные для нового построения отчета
        /// </summary>
        public void InitializeReport(AcadNet net)
        {
            FillData(net);
            BuildFloorDictionary();
            CollectSpecData();
        }

        private void CollectSpecData()
        {
            // A new list is made on each call, so calling InitializeReport again does not keep
            // objects from an earlier run.
            _specObjects = new List<IDbSpecificationObject>();
            // SortedDictionary enumerates buildings by ascending index, so building 1's objects
            // come before building 2's, and the unknown floor's objects always come last.
            foreach (var buildItem in _buildDic.Values)
            {
                buildItem.CollectSpecData();
                SpecObjects.AddRange(buildItem.SpecObjects);
            }
            _unknownFloor.CollectSpecData();
            SpecObjects.AddRange(_unknownFloor.SpecObjects);
        }

        public List<IDbSpecificationObject> SpecObjects
        {
            get { return _specObjects; }
        }


        /// <summary>
        /// Заполняет справочник этажей SpecificationFloor
        /// </summary>
        private void BuildFloorDictionary()
        {
            // Строим справочник этажей и зданий
            _buildDic.Clear();
            // For example, contours for building 2 floor 1, building 2 floor 3 and building 1
            // floor 1 give two buildings keyed 1 and 2, and building 2 is created only once.
            foreach (ScsFloorContour floorItem in _floorList)
            {
                SpecificationFloor specFloor = GetSpecificationFloor(floorItem.BuildingIndex, floorItem.RoomFloor);
                specFloor.FloorContours.Add(floorItem);
            }
            // создаем специальный этаж для элементов без контуров
            _unknownFloor = new SpecificationFloor { IsUnknownFloor = true };
            // This contour is not part of the net. It holds the objects that have no contour, so
            // they sit in the unknown floor's contour list the same way real contours do for the
            // other floors.
            ScsFloorContour floor = new ScsFloorContour();
            ((IAreaContour)floor).AreaObjects.AddRange(_unknownObjects);
            _unknownFloor.FloorContours.Add(floor);
        }

        private SpecificationFloor GetSpecificationFloor(int buildingId, int floorId)
        {
            // A building is created the first time its index is requested, and finding the floor
            // is left to that building's GetFloor.
            if (_buildDic.ContainsKey(buildingId))
            {
                return _buildDic[buildingId].GetFloor(floorId);
            }
            else
            {
                SpecificationBuilding buildItem = new SpecificationBuilding();
                buildItem.BuildingId = buildingId;
                _buildDic.Add(buildingId, buildItem);
                return buildItem.GetFloor(floorId);
            }
        }

        private void FillData(AcadNet net)
        {
            _floorList = new List<ScsFloorContour>();
            _unknownObjects = new List<IAreaObject>();
            foreach (Galmeria.Common.Nets.INode node in net.Nodes)
            {
                var floorCont = node as ScsFloorContour;
                if (floorCont != null)
                {
                    _floorList.Add(floorCont);
                }
                // Собираем объекты, у которых не назначены AreaContours
                var areaObj = node as IAreaObject;
                // Contours themselves are excluded, so floor contours never end up in the unknown
                // group. Any other area object without contours is reported under the unknown
                // floor.
                if (areaObj != null && !(areaObj is IAreaContour) && areaObj.AreaContours.Count == 0)
                {
                    _unknownObjects.Add(areaObj);
                }
            }
        }

        private List<ScsFloorContour> _floorList = new List<ScsFloorContour>();
        private List<IAreaObject> _unknownObjects = new List<IAreaObject>();
        SortedDictionary<int, SpecificationBuilding> _buildDic = new SortedDictionary<int, SpecificationBuilding>();
        SpecificationFloor _unknownFloor = new SpecificationFloor();
        private List<IDbSpecificationObject> _specObjects = new List<IDbSpecificationObject>();
    }
}
