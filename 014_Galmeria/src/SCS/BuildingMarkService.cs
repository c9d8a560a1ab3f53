/*
 * Keeps a per-type registry of IBuildingInfoMarkResolver objects and, once activated, tags room
 * contours with their building and floor each time an AcadNet finishes loading. The building tree
 * comes from the room numerator service: buildings in use hold floor contours that hold room
 * contours, while rooms of an unused building sit directly under it. A room's indices are written,
 * and the room saved, only when they differ from what it already holds.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio.Tree;

namespace Galmeria.SCS
{
    public class BuildingMarkService : CwComponent
    {
        [NotCheckedFieldOrPropCwComponent]
        private readonly Dictionary<Type, IBuildingInfoMarkResolver> _resolvers = new Dictionary<Type,
            IBuildingInfoMarkResolver>();

        public override int activate()
        {
            AcadNet.OnLoadNet += AttachContoursOnNetLoad;
            return base.activate();
        }

        public void AddResolver(Type type, IBuildingInfoMarkResolver resolver)
        {
            // Dictionary.Add throws ArgumentException when the type is already registered, so each
            // type gets one resolver.
            _resolvers.Add(type, resolver);
        }

        internal IBuildingInfoMarkResolver GetResolver(Type type)
        {
            IBuildingInfoMarkResolver ret = null;
            // A type with no resolver yields null, which callers must handle.
            _resolvers.TryGetValue(type, out ret);
            return ret;
        }

        public void MarkObjects(AcadNet net)
        {
            var bm = new BuildingMark();
            bm.MarkObjects(net);
        }

        protected void AttachContoursOnNetLoad(object sender, EventArgs e)
        {
            // Only loads raised by an AcadNet are handled; any other sender is ignored.
            var net = sender as AcadNet;
            if (null == net)
            {
                return;
            }

            var bm = ScsWireCommonModule.RoomNumeratorService.GetBuildings();
            foreach (var buildingWrp in bm)
            {
                if (!buildingWrp.IsUnused)
                {
                    var bi = buildingWrp.BuildingIndex;
                    // The explicit ItemComposite cast in foreach throws InvalidCastException for a
                    // child of another type; children that are not floor contour items are
                    // skipped.
                    foreach (ItemComposite itemRoom in buildingWrp.Children)
                    {
                        var atiFloor = itemRoom as AcadContourTreeItem;
                        if (null != atiFloor)
                        {
                            var acFloor = atiFloor.RealObject as ScsFloorContour;
                            if (null != acFloor)
                            {
                                var floorIndex = acFloor.RoomFloor;
                                    foreach (var itemAcContour in itemRoom.Children)
                                {
                                        var ati = itemAcContour as AcadContourTreeItem;
                                        if (null != ati)
                                        {
                                            var acRoom = ati.RealObject as ScsRoomContour;
                                            if (null != acRoom)
                                            {
                                                // Rooms take the enclosing building's index and the
                                                // RoomFloor of their floor contour.
                                                SetRoomData(bi, floorIndex, acRoom);
                                            }
                                        }
                                    }
                            }
                        }
                    }

                }
                else
                {
                    foreach (var item in buildingWrp.Children )
                    {
                        var ati = item as AcadContourTreeItem;
                        if (null != ati)
                        {
                            var acRoom = ati.RealObject as ScsRoomContour;
                            if (null != acRoom)
                            {
                                // Rooms of an unused building get building index -1 and floor 0.
                                SetRoomData(-1, 0, acRoom);
                            }
                        }
                    }
                }
            }
        }

        private static void SetRoomData(int buildingIndex, int floorIndex, ScsRoomContour realRoom)
        {
            bool changed = false;
            if (realRoom.BuildingIndex != buildingIndex)
            {
                changed = true;
                realRoom.BuildingIndex = buildingIndex;
            }
            if (realRoom.RoomFloor != floorIndex)
            {
                changed = true;
                realRoom.RoomFloor = floorIndex;
            }
            // Saving only on change leaves rooms whose values already match untouched, for example
            // on a repeated load.
            if (changed)
            {
                realRoom.SaveMe();
            }

        }
    }
}
