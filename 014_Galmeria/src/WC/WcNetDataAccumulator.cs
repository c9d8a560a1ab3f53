using Galmeria.Acad;
using Galmeria.Electrica;
using Galmeria.SCS;

namespace Galmeria.WC
{
    /// <summary>
    /// The WC checks' accumulator: gathers from the net the lighting areas, rooms, floors, devices, posts and the
    /// canals of the traces, once the objects are attached to the contours they lie in.
    /// </summary>
    public sealed class WcNetDataAccumulator : WcDataAccumulator
    {
        public override void InitDataAccumulator(AcadNet net)
        {
            // Rooms too take the objects that lie in them, as the post attacher and the building marks attach them.
            ToolwareModule.AreaContourAttacher.AttachObjectsToFloor(net, false);

            foreach (Common.Nets.INode node in net.Nodes)
            {
                if (node is LightingAreaContour)
                {
                    LightingAreaList.Add((LightingAreaContour)node);
                }
                else if (node is ScsRoomContour)
                {
                    RoomList.Add((ScsRoomContour)node);
                }
                else if (node is ScsFloorContour)
                {
                    FloorList.Add((ScsFloorContour)node);
                }

                if (node is IWcPostObject)
                {
                    WcPostList.Add((IWcPostObject)node);
                }

                ITraceObject trace = node as ITraceObject;
                if (trace != null)
                {
                    foreach (ICanalObject canal in trace.CanalList)
                    {
                        if (canal is ScsCanal)
                        {
                            CanalList.Add((ScsCanal)canal);
                        }
                    }
                }

                // The devices: the nodes that are no contour, trace or joint.
                AcadNode acadNode = node as AcadNode;
                if (acadNode != null && !(node is IAreaContour) && !(node is IAcadTrace) && trace == null && !(node is IJointObject))
                {
                    NodeObjects.Add(acadNode);
                }
            }
        }
    }
}
