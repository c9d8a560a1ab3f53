/*
 * Links post objects of a network that share a post name into chains ordered by floor. AttachPosts
 * first attaches the net's objects to floor contours and then walks every node once. Each post
 * gets its floor and up-height from its area contours and is kept only if it has a name. Floor
 * contours are collected into buckets keyed by paper id. Posts are grouped by name and each group
 * is sorted by floor, then by post type. Each consecutive pair in a group has its far links
 * pointed at each other and saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Common.Nets;
using Galmeria.Acad;
using Galmeria.ModuleBase;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace Galmeria.SCS
{
    public class ScsPostAttacher: CwComponent
    {
        /// <summary>
        /// A fresh helper is created on every call, so no floor buckets carry over between runs.
        /// </summary>
        public void AttachPosts(AcadNet net)
        {
            new ScsPostAttacherHelper().AttachPosts(net);
        }
    }

    public class ScsPostAttacherHelper : CwComponent
    {
        /// <summary>
        /// Sorts by floor first and then by post type. In one name group, a post on floor 1 comes
        /// before one on floor 2; on the same floor, the lower PostType comes first.
        /// </summary>
        private class WcPostComparer : IComparer<IWcPostObject>
        {
            #region IComparer<IWcPostObject> Members

            public int Compare(IWcPostObject x, IWcPostObject y)
            {
                int iRet = x.PostFloor.CompareTo(y.PostFloor);
                if (iRet != 0)
                {
                    return iRet;
                }
                return x.PostType.CompareTo(y.PostType);
            }

            #endregion
        }

        /// <summary>
        /// Floor contours keyed by the paperId of their AcId. It is filled during the node scan in
        /// AttachPosts, read by IsInsideFloor, and cleared at the start and end of each run.
        /// </summary>
        IDictionary<int, List<ScsFloorContour>> _floorOnPaper = new Dictionary<int, List<ScsFloorContour>>();

        public void AttachPosts(AcadNet net)
        {
            // The finally block ends the performance measurement even when attaching throws.
            try
            {
                net.StartPerfomanceMeasure();
                _floorOnPaper.Clear();
                // Runs before the node scan, so each post's area contours are in place when
                // FillInfo reads them.
                ToolwareModule.AreaContourAttacher.AttachObjectsToFloor(net, false);

                List<IWcPostObject> listWcPost = new List<IWcPostObject>();
                foreach (Node node in net.Nodes)
                {
                    IWcPostObject wcPost = node as IWcPostObject;
                    if (wcPost != null)
                    {
                        // FillInfo runs before the name check, so posts without a name still get
                        // their floor and height set even though they are never linked.
                        FillInfo(wcPost);
                        if (string.IsNullOrEmpty(wcPost.PostName))
                            continue;
                        listWcPost.Add(wcPost);
                    }
                    ScsFloorContour floor = node as ScsFloorContour;
                    if (floor != null)
                    {
                        List<ScsFloorContour> listFloor;
                        int paperId = floor.AcId.paperId;
                        // The list for a paper id is created the first time one of its floors is
                        // seen.
                        if (!_floorOnPaper.TryGetValue(paperId, out listFloor))
                        {
                            listFloor = new List<ScsFloorContour>();
                            _floorOnPaper.Add(paperId, listFloor);
                        }
                        listFloor.Add(floor);
                    }
                }
                // Posts are grouped by exact PostName, and each group becomes one chain.
                Dictionary<string, List<IWcPostObject>> dict = new Dictionary<string, List<IWcPostObject>>();
                foreach (IWcPostObject wcPost in listWcPost)
                {
                    List<IWcPostObject> list;
                    if (!dict.TryGetValue(wcPost.PostName, out list))
                    {
                        list = new List<IWcPostObject>();
                        dict.Add(wcPost.PostName, list);
                    }
                    list.Add(wcPost);
                }

                foreach (List<IWcPostObject> list in dict.Values)
                {
                    // Sorting puts the chain in floor order. DoAttach depends on this, because it
                    // links only neighbours in the list.
                    list.Sort(new WcPostComparer());

                    DoAttach(list);
                }
                dict.Clear();
                _floorOnPaper.Clear();
            }
            finally
            {
                net.EndPerfomanceMeasure("ScsPostAttacher.AttachPosts");
            }
        }

        /// <summary>
        /// Walks every area contour of the post. A room contour sets the up-height from RoomHeight,
        /// and a floor contour sets PostFloor from RoomFloor. When several contours of one kind are
        /// present, the last one wins.
        /// </summary>
        private void FillInfo(IWcPostObject post)
        {
            IAreaObject areaPost = post as IAreaObject;
            foreach (IAreaContour areaContour in areaPost.AreaContours)
            {
                if (areaContour is ScsRoomContour)
                {
                    post.SetUpHeight((areaContour as ScsRoomContour).RoomHeight);
                }
                if (areaContour is ScsFloorContour)
                {
                    post.PostFloor = (areaContour as ScsFloorContour).RoomFloor;
                }
            }
        }

        /// <summary>
        /// Hit-tests the post's X/Y position against each floor outline on the same paper. Each
        /// outline becomes a GraphicsPath region built from its points cast to float. The first
        /// floor that contains the point supplies floorLevel and floorHeight. The method returns
        /// false, with -1 and 0, when the post is not an AcadObject, when its paper has no floors,
        /// or when no outline contains it.
        /// </summary>
        private bool IsInsideFloor(IWcPostObject post, out int floorLevel, out double floorHeight)
        {
            floorLevel = -1;
            floorHeight = 0;
            AcadObject aPost = post as AcadObject;
            if (aPost == null)
                return false;
            int paperId = aPost.AcId.paperId;
            List<ScsFloorContour> listFloor;
            if (_floorOnPaper.TryGetValue(paperId, out listFloor))
            {
                foreach (ScsFloorContour floor in listFloor)
                {
                    List<Point3d> listCurvePnts = floor.CurvePnts;
                    GraphicsPath graph = new GraphicsPath();
                    graph.AddLines(listCurvePnts.Select(
                        delegate(Point3d point)
                        {
                            return new PointF((float)point.X, (float)point.Y);
                        }
                        ).ToArray());
                    Region reg = new Region(graph);
                    if (reg.IsVisible(new PointF((float)post.Position.X, (float)post.Position.Y)))
                    {
                        floorLevel = floor.RoomFloor;
                        floorHeight = floor.FloorHeight;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Links each post to the one before it: for a list A, B, C the pairs are (A, B) and (B,
        /// C). A pair is skipped when the earlier post is ScsTraceDown or the later one is
        /// ScsTraceUp. Otherwise, the earlier post's first far link is pointed at the later post.
        /// The later post's far link at index 0, or index 1 for ScsTraceUpDown, is pointed back at
        /// the earlier post. Both objects are then saved.
        /// </summary>
        private void DoAttach(List<IWcPostObject> list)
        {
            for (int i = 1; i < list.Count; i++)
            {
                IWcPostObject prevPost = list[i - 1];
                IWcPostObject post = list[i];
                if (prevPost is ScsTraceDown || post is ScsTraceUp)
                    continue;
                int prevIndex = 0;
                int postIndex = 0;
                if (prevPost is ScsTraceUpDown)
                    prevIndex = 0;
                if (post is ScsTraceUpDown)
                    postIndex = 1;
                IFarLinkObject nextPrev = prevPost as IFarLinkObject;
                IFarLinkObject nextCurr = post as IFarLinkObject;
                AcadFarLink flPrev = nextPrev.getFarLinks()[prevIndex];
                AcadFarLink flCurr = nextCurr.getFarLinks()[postIndex];
                flPrev.objRef.AcId = (post as AcadObject).AcId;
                flCurr.objRef.AcId = (prevPost as AcadObject).AcId;
                (nextPrev as AcadObject).SaveMe();
                (nextCurr as AcadObject).SaveMe();
            }
        }
    }
}
