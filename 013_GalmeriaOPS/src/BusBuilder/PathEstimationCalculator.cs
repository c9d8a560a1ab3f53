/*
 * Estimates cable run lengths between two drawing objects without real routing, producing a
 * BusSegmentItem marked as Estimation. The vertical part comes from each object's height against
 * the first room or floor contour it lies in. A shared predHeight chains the two ends, so a change
 * in contour height between them is counted too. The horizontal part is the X plus Y distance
 * scaled by a unit size. For objects on different sheets, GetWay picks the pair of
 * far-link-connected objects, one on each sheet, with the shortest combined distance, and the two
 * same-sheet estimates are summed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using Galmeria.Common.Nets;
using Galmeria.OPS;
using Galmeria.SCS;

namespace Galmeria.OPS.BusBuilder
{
    internal static class PathEstimationCalculator
    {
        /// <summary>
        /// Uses the current counter value as the segment number and advances the caller's counter
        /// by one. Example: master at height 0.3 and slave at 1.2, both in rooms of height 3.0, at
        /// (0,0) and (10,5) with unit size 1, gives vertical parts 2700 and 1800, contour change 0
        /// and horizontal 15, for a length of 4515.
        /// </summary>
        internal static BusSegmentItem GetPathSegmentEstimation(IAcadObject masterObj, IAcadObject slaveObj,
                                                                ref int segCounter,
                                                                string controlDeviceName)
        {
            var segment = new BusSegmentItem(segCounter++, controlDeviceName)
                              {
                                  TraceRoutingMethod =
                                      TraceRoutingMethodEnum.Estimation
                              };

            double length = 0;

            // NaN means there is no reference height yet, so the first GetObjHeight call adds no
            // contour-to-contour difference and only records its height.
            double predHeight = double.NaN;

            IAreaObject mVertObj = masterObj as IAreaObject;
            length = GetObjHeight(mVertObj, length, ref predHeight);

            IAreaObject sVertObj = slaveObj as IAreaObject;
            // Zero is passed in, so GetObjHeight adds nothing when sVertObj is null.
            length += GetObjHeight(sVertObj, 0, ref predHeight);

            // Horizontal distance is added only when both ends are area objects; otherwise the
            // length is vertical only.
            if (mVertObj != null && sVertObj != null)
            {
                double acadUnitSize = GetUnitSize(mVertObj, sVertObj);
                length = GetLength(mVertObj, sVertObj, acadUnitSize, length);
            }
            segment.Length = length;
            return segment;
        }

        /// <summary>
        /// Estimates obj1 to way.Link1 on one sheet and obj2 to way.Link2 on the other, then sums
        /// the two lengths; returns null when GetWay finds no pair.
        /// </summary>
        internal static BusSegmentItem GetPathSegmentDifferentLevelEstimation(IAcadObject obj1, IAcadObject obj2,
                                                                              ref int segCounter,
                                                                              string controlDeviceName)
        {
            Way way = GetWay(obj1, obj2);
            if (way == null)
                return null;
            // A local counter numbers the two sub-segments, so the caller's counter advances only
            // once, for the combined segment. Each sub-estimate also starts with its own
            // predHeight.
            int segCounter1 = 1;
            BusSegmentItem estimation1 = GetPathSegmentEstimation(obj1, way.Link1, ref segCounter1, controlDeviceName);
            BusSegmentItem estimation2 = GetPathSegmentEstimation(obj2, way.Link2, ref segCounter1, controlDeviceName);

            BusSegmentItem estimation =
                new BusSegmentItem(segCounter++, controlDeviceName)
                    {
                        TraceRoutingMethod =
                            TraceRoutingMethodEnum.Estimation,
                        Length = estimation1.Length + estimation2.Length
                    };
            return estimation;
        }


        /// <summary>
        /// Takes the AcadUnitSize of whichever argument is a ScsVerticalCableObject, checking the
        /// first argument first, and falls back to 1.
        /// </summary>
        private static double GetUnitSize(IAreaObject obj1, IAreaObject obj2)
        {
            if (obj1 is ScsVerticalCableObject)
            {
                return (obj1 as ScsVerticalCableObject).AcadUnitSize;
            }
            if (obj2 is ScsVerticalCableObject)
            {
                return (obj2 as ScsVerticalCableObject).AcadUnitSize;
            }
            return 1;
        }

        /// <summary>
        /// Height is MountingHeight for vertical cable objects, or for far-link trace objects
        /// UpHeight (up, up-down) or LowHeight (down), with the last matching check winning; any
        /// other object counts as height 0. The passed length comes back only for a null object;
        /// otherwise the result is GetRoomDeltaH alone.
        /// </summary>
        private static double GetObjHeight(IAreaObject mVertObj, double length, ref double predHeight)
        {
            if (mVertObj == null)
                return length;
            double unitHeight = 0;
            if (mVertObj is ScsVerticalCableObject)
            {
                unitHeight = (mVertObj as ScsVerticalCableObject).MountingHeight;
            }

            if (mVertObj is IFarLinkObject)
            {
                if (mVertObj is AcadTraceUp)
                {
                    unitHeight = (mVertObj as AcadTraceUp).UpHeight;
                }
                if (mVertObj is AcadTraceUpDown)
                {
                    unitHeight = (mVertObj as AcadTraceUpDown).UpHeight;
                }
                if (mVertObj is AcadTraceDown)
                {
                    unitHeight = (mVertObj as AcadTraceDown).LowHeight;
                }
            }
            return GetRoomDeltaH(mVertObj, unitHeight, ref predHeight);
        }

        /// <summary>
        /// Adds the X plus Y distance between the two positions, times the unit size, to length.
        /// Both objects are cast to AcadNode and IRoomSlave and must share a paperId, else
        /// ArgumentException is thrown; a unit size of zero or less is treated as 1.
        /// </summary>
        private static double GetLength(object mVertObj, object sVertObj, double acadUnitSize, double length = 0)
        {
            if ((mVertObj as AcadNode).AcId.paperId != (sVertObj as AcadNode).AcId.paperId)
            {
                throw new ArgumentException(); 
            }
            if (acadUnitSize <= 0)
                acadUnitSize = 1;
            Point3d p1 = (mVertObj as IRoomSlave).Position;
            Point3d p2 = (sVertObj as IRoomSlave).Position;
            double deltaX = Math.Abs(p1.X - p2.X)*acadUnitSize;
            double deltaY = Math.Abs(p1.Y - p2.Y)*acadUnitSize;
            length += deltaX;
            length += deltaY;
            return length;
        }

        /// <summary>
        /// Compares the object height with the first ScsRoomContour, or failing that the first
        /// ScsFloorContour, scaled by 1000. It then adds the difference from the previous reference
        /// height and moves predHeight to the contour height, or to the object height when no
        /// contour exists. Example: predHeight 3.0, contour 3.5, object 1.0 gives 500 + 2500 = 3000
        /// and leaves predHeight at 3.5.
        /// </summary>
        private static double GetRoomDeltaH(IAreaObject obj, double objH, ref double predHeight)
        {
            double deltaH = double.NaN;
            double contourH = double.NaN;
            foreach (ScsRoomContour contour in obj.AreaContours.OfType<ScsRoomContour>())
            {
                deltaH = Math.Abs(contour.RoomHeight - objH)*1000;
                contourH = contour.RoomHeight;
                break;
            }
            if (double.IsNaN(contourH))
            {
                foreach (ScsFloorContour contour in obj.AreaContours.OfType<ScsFloorContour>())
                {
                    deltaH = Math.Abs(contour.FloorHeight - objH)*1000;
                    contourH = contour.FloorHeight;
                    break;
                }
            }
            double h = 0;
            if (!double.IsNaN(contourH))
            {
                if (!double.IsNaN(predHeight))
                {
                    h += Math.Abs(predHeight - contourH)*1000;
                }
                predHeight = contourH;
            }
            else
            {
                if (!double.IsNaN(predHeight))
                {
                    h += Math.Abs(predHeight - objH)*1000;
                }
                predHeight = objH;
            }

            if (!double.IsNaN(deltaH))
            {
                h += deltaH;
            }
            return h;
        }

        /// <summary>
        /// Collects far-link objects in obj1's net that are on obj1's sheet and have at least one
        /// resolved far link. It then expands each into the set reachable through far links, keyed
        /// by its starting object.
        /// </summary>
        private static Way GetWay(IAcadObject obj1, IAcadObject obj2)
        {
            var links = new List<IFarLinkObject>();
            foreach (Galmeria.Common.Nets.INode node in obj1.Net.Nodes)
            {
                var farLinkObject = node as IFarLinkObject;
                if (farLinkObject == null)
                    continue;
                var obj = farLinkObject as AcadObject;
                if (null == obj ||
                    obj1.AcId.paperId != obj.AcId.paperId)
                    continue;
                var links1 = farLinkObject.getFarLinks();
                bool hasFarLinks = links1.Any(link => link.objRef.RefObject != null);
                if (hasFarLinks)
                    links.Add(farLinkObject);
            }
            var linksPosts = new Dictionary<IFarLinkObject, List<IFarLinkObject>>();
            foreach (IFarLinkObject link in links)
            {
                linksPosts.Add(link, new List<IFarLinkObject> {link});
                BuildPost(link, linksPosts[link]);
            }

            // Starting at MaxValue lets the first candidate win; because the comparison is strict,
            // ties keep the earlier candidate.
            double length = double.MaxValue;
            Way way = null;

            var master = obj1 as ScsVerticalCableObject;
            if (master == null)
                return null;
            double unitSize = master.AcadUnitSize;
            // Each candidate pairs a post's starting object with any member on obj2's sheet, the
            // start included. Its cost is obj1-to-start plus obj2-to-member, both scaled by obj1's
            // unit size. If no member is on obj2's sheet, way stays null.
            foreach (var linksPost in linksPosts)
            {
                foreach (IFarLinkObject item in linksPost.Value)
                {
                    var obj = item as AcadObject;
                    if (obj == null)
                        continue;
                    if (obj.AcId.paperId != obj2.AcId.paperId)
                        continue;
                    double len = GetLength(obj1, linksPost.Key, unitSize);
                    len = GetLength(obj2, obj, unitSize, len);
                    if (len < length)
                    {
                        length = len;
                        way = new Way {Link1 = linksPost.Key as AcadObject, Link2 = obj, Length = length};
                    }
                }
            }
            return way;
        }

        /// <summary>
        /// Collects, depth first, every far-link object reachable from farLink; the Contains check
        /// stops revisits, so cycles end. The caller puts the starting object in the list first.
        /// </summary>
        private static void BuildPost(IFarLinkObject farLink, List<IFarLinkObject> postList)
        {
            foreach (AcadFarLink acadFarLink in farLink.getFarLinks())
            {
                IAcadObject obj = acadFarLink.objRef.RefObject;
                if (obj == null)
                    continue;
                var itemfarLink = obj as IFarLinkObject;
                if (itemfarLink == null)
                    continue;
                if (postList.Contains(itemfarLink))
                    continue;
                postList.Add(itemfarLink);
                BuildPost(itemfarLink, postList);
            }
        }

        /// <summary>
        /// Result of GetWay: the object reached from obj1's side, the one on obj2's sheet, and
        /// their combined distance.
        /// </summary>
        private sealed class Way
        {
            public AcadObject Link1 { get; set; }
            public AcadObject Link2 { get; set; }
            public double Length { get; set; }
        }
    }
}
