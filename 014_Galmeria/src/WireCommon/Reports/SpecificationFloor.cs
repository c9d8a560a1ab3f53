/*
 * Gathers specification objects for one building and floor, or for an unknown floor, from the area
 * objects inside its floor contours. CollectSpecData rebuilds the list on each call. Contours are
 * skipped. Trace objects add their canals, vertical traces add their vertical spec children, and
 * any area object that is itself a spec object adds itself. ToString gives the label used for the
 * group.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.SCS;
using Galmeria.ObjectLib.WireCommon;

namespace Galmeria.WireCommon.Reports
{
    public class SpecificationFloor
    {
        bool _isUnknownFloor;
        int _buildingId;
        int _floorId;
        List<ScsFloorContour> _floorContours = new List<ScsFloorContour>();
        List<IDbSpecificationObject> _specObjects = new List<IDbSpecificationObject>();
        public bool IsUnknownFloor { get { return _isUnknownFloor; } set { _isUnknownFloor = value; } }
        public List<ScsFloorContour> FloorContours { get { return _floorContours; } }

        public int BuildingId { get { return _buildingId; } set { _buildingId = value; } }
        public int FloorId { get { return _floorId; } set { _floorId = value; } }
        /// <summary>
        /// Builds a new list on each read by joining every contour's area objects; an object inside
        /// two contours appears twice.
        /// </summary>
        private List<IAreaObject> AreaFloorObjects
        {
            get
            {
                List<IAreaObject> floorObjects = new List<IAreaObject>();
                foreach (IAreaContour contour in FloorContours)
                {
                    floorObjects.AddRange(contour.AreaObjects);
                }
                return floorObjects;
            }
        }
        public List<IDbSpecificationObject> SpecObjects
        {
            get { return _specObjects; }
        }
        public void CollectSpecData()
        {
            // Replaces the list, so a list taken earlier from SpecObjects keeps its old contents.
            _specObjects = new List<IDbSpecificationObject>();
            foreach (IAreaObject areaObject in AreaFloorObjects)
            {
                if (areaObject is IAreaContour)
                    continue;
                if (areaObject is ITraceObject)
                {
                    ITraceObject trace = areaObject as ITraceObject;
                    List<ICanalObject> canalList = trace.CanalList;
                    foreach (ICanalObject canalObject in canalList)
                    {
                        IDbSpecificationObject spec = canalObject as IDbSpecificationObject;
                        _specObjects.Add(spec);
                    }
                }
                if (areaObject is ITraceVertical)
                {
                    List<IVerticalDbSpecObject> vertObjects = (areaObject as AcadObject).GetChildren<IVerticalDbSpecObject>(typeof(IVerticalDbSpecObject));
                    _specObjects.AddRange(vertObjects.ToArray());
                }
                // Checked apart from the branches above, so a trace that is also a spec object
                // adds its canals first and then itself.
                IDbSpecificationObject dbObject = areaObject as IDbSpecificationObject;
                if (dbObject != null)
                    _specObjects.Add(dbObject);
            }
        }
        

        public override string ToString()
        {
            // The unknown-floor label ignores BuildingId and FloorId; otherwise both ids go into
            // the text.
            if ( IsUnknownFloor )
                return "Без здания и этажа:";
            return string.Format("Здание: {0}\\ Этаж {1}"
                                                , BuildingId
                                                , FloorId);
        }
    }
}
