/*
 * Extends CaeDataAccumulator with separate lists of lighting areas, rooms, floors, nodes, posts
 * and canals. Each list is created with the instance and exposed through a getter-only property,
 * so callers fill and read the same list object but cannot replace it.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Electrica;
using Galmeria.SCS;
using Galmeria.CAE;
namespace Galmeria.WC
{
    public abstract class WcDataAccumulator : CaeDataAccumulator
    {
        #region Encapsulation: Fields, Constructor, Properties

        private List<LightingAreaContour> _lightingAreaList = new List<LightingAreaContour>();
        public List<LightingAreaContour> LightingAreaList { get { return _lightingAreaList; } }

        private List<ScsRoomContour> _roomList = new List<ScsRoomContour>();
        public List<ScsRoomContour> RoomList { get { return _roomList; } }

        private List<ScsFloorContour> _floorList = new List<ScsFloorContour> ();
        public List<ScsFloorContour> FloorList { get { return _floorList; } }

        private List<AcadNode> _nodeObjects = new List<AcadNode>();
        public List<AcadNode> NodeObjects { get { return _nodeObjects; } }

        /// <summary>
        /// Posts are held by interface, so any type implementing IWcPostObject can be added.
        /// </summary>
        private List<IWcPostObject> _wcPostList = new List<IWcPostObject>();
        public List<IWcPostObject> WcPostList { get { return _wcPostList; } }

        private List<ScsCanal> _canalList = new List<ScsCanal>();
        public List<ScsCanal> CanalList { get { return _canalList; } }
        #endregion
    }
}
