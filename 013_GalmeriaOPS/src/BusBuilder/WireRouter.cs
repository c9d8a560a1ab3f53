/*
 * Assigns cable database ids to the bus segments of one line and decides which segments count
 * toward cable totals. The root's children form an ordered list that mixes bus segments and boxes.
 * RouteWire picks one of two routings. With no box, every segment takes the cord of the root slot
 * socket. Otherwise segments before the first box take that box's input cord, and later segments
 * take the outgoing cord of the nearest box before them. CheckTogetherCable then runs on the
 * result and can only clear TakeIntoAccount, never set it.
 */
using System.Collections.Generic;

namespace Galmeria.OPS.BusBuilder
    {
    using Galmeria.Studio.Tree;
    using Galmeria.OPS.Box;

    /// <summary>Разводка кабелей по линии.</summary>
    internal sealed class WireRouter
        {

        /// <summary>Выполняет разводку кабелей в линии поточным способом</summary>
        /// <param name="root">корнеывая точка линии</param>
        public void RouteWire(BusMainPointItem root)
            {
            int index;
            BoxPointItem firstBox = FindFirstBox(root, out index);
            if (firstBox == null)
                { 
                RouteSocketWire(root);
                }
            else
                {
                RouteBoxWire(root, index, firstBox);
                }
            // This runs after either routing so that its cleared flags for UseTogether groups
            // stand; if it ran first, RouteBoxWire could set those flags back to true.
            CheckTogetherCable(root);
            }

        /// <summary>Выполняет проверку объединения кабельных трасс</summary>
        /// <param name="root">Корневая точка линии.</param>
        private void CheckTogetherCable(BusMainPointItem root)
            {
            // Each box or segment is compared only with the child just before it, and the only
            // value ever written is a segment's TakeIntoAccount, set to false.
            for (int i = 0; i < root.Children.Count - 1; i++)
                {
                IItem child = root.Children[i];
                if (child is BoxPointItem)
                    {
                    MarkTogetherPrevPath(i, root, child);
                    }
                else
                    if (child is BusSegmentItem)
                        {
                        MarkTogetherNextPath(i, root, child);
                        }
                }
            }

        /// <summary>Выполняет проверку объединия нижнего участка линии</summary>
        /// <param name="i">The i.</param>
        /// <param name="root">The root.</param>
        /// <param name="child">The child.</param>
        private void MarkTogetherNextPath(int i, BusMainPointItem root, IItem child)
            {
            var segment = child as BusSegmentItem;
            // Example: for children [Box, Seg], at i = 1 the box has NextContactGroup.UseTogether
            // set, so Seg is left out of the count. A segment at i = 0, or one that follows
            // another segment, is not changed.
            if (i - 1 >= 0 && root.Children[i - 1] is BoxPointItem)
                {
                var box = root.Children[i - 1] as BoxPointItem;
                if (box.NextContactGroup != null && box.NextContactGroup.UseTogether)
                    {
                    segment.TakeIntoAccount = false;
                    }
                }
            }
        /// <summary>Выполняет проверку объединия вержнего участка линии</summary>
        /// <param name="i">The i.</param>
        /// <param name="root">The root.</param>
        /// <param name="child">The child.</param>
        private void MarkTogetherPrevPath(int i, BusMainPointItem root, IItem child)
            {
            var box = child as BoxPointItem;
            // For a box at position 0 the bounds test fails and nothing changes, but ContactGroup
            // is dereferenced before that test for every box.
            if (box.ContactGroup.UseTogether && i - 1 >= 0 && root.Children[i - 1] is BusSegmentItem)
                {
                (root.Children[i - 1] as BusSegmentItem).TakeIntoAccount = false;
                }
            }

        /// <summary>Осуществляет разводку кабелей в линии от первой коробки</summary>
        /// <param name="root">Корневая точка линии.</param>
        /// <param name="index">Индекс подлежащей разварке коробки</param>
        /// <param name="firstBox">Первая коробка</param>
        private void RouteBoxWire(BusMainPointItem root, int index, BoxPointItem firstBox)
            {
            // Segments before the first box carry the cord of that box's input contact group. The
            // loop stops at the first box, leaving later segments to the main pass.
            int wireid = firstBox.ContactGroup.UsingCord.DbId;
            foreach (IItem child in root.Children)
                {
                if (child is BoxPointItem)
                    break;
                if (child is BusSegmentItem)
                    {
                    (child as BusSegmentItem).Wire.DbId = wireid;
                    }
                }
            firstBox.ContactGroup.WireRouted = true;
            // If the first box has no outgoing group, routing ends here and segments after it keep
            // the wire ids they already had.
            if (firstBox.NextContactGroup == null)
                return;
            int nextWireId = firstBox.NextContactGroup.UsingCord.DbId;
            firstBox.ContactGroup.WireRouted = true;
            firstBox.NextContactGroup.WireRouted = true;

            // Holds the outgoing group of the last box passed after the first one. It stays null
            // until such a box is met, so on a line with a single box the end-of-line test below
            // never fires.
            OpsBoxContactGroup prevContactGroup = null;
            // The loop starts just after the first box and stops before the last child, so
            // Children[i + 1] always exists. Trace for [Seg0, Box1, Seg2, Box3, Seg4, Main5]: Seg2
            // gets Box1's outgoing cord and a flag from Box3's input group. Box3 switches
            // nextWireId to its own outgoing cord. Seg4 gets that cord and a flag from Box3's
            // outgoing routing, because Main5 follows it.
            for (int i = index + 1; i < root.Children.Count - 1; i++)
                {
                var child = root.Children[i];
                var nextChild = root.Children[i + 1] as PointItem;
           
                if (child is BusSegmentItem)
                    {
                    var segment = child as BusSegmentItem;
                    segment.Wire.DbId = nextWireId;
                    if (nextChild is BoxPointItem)
                        {
                        var box = nextChild as BoxPointItem;
                        // The next box's WireRouted is read before the loop reaches that box, so
                        // it is true here only if it was set before this pass got there. When it
                        // is set and the routing is not DIFFERENT_CABLE_RETURN, the segment is
                        // excluded; in every other case it is included.
                        if (box.ContactGroup.WireRouted && 
                            (box.ContactGroup.BoxCableRouting != OpsBoxCableRoutingEnum.DIFFERENT_CABLE_RETURN))
                            {   // < если петля кабеля вернулась в блок, очевидно дальше не надо объединять жилы 
                            segment.TakeIntoAccount = false;
                            }
                        else
                            { segment.TakeIntoAccount = true; }
                        }
                        // When the segment ends at a main point, the decision uses the outgoing
                        // group of the last box passed instead of a box ahead.
                        if ((nextChild is BusMainPointItem) && (prevContactGroup != null))
                        {
                            if (prevContactGroup.BoxCableRouting != OpsBoxCableRoutingEnum.DIFFERENT_CABLE_RETURN)
                        	    {   // < если петля кабеля вернулась в блок, очевидно дальше не надо объединять жилы 
                        		segment.TakeIntoAccount = false;					
                        	    }
                        	else
                        	    { segment.TakeIntoAccount = true; }
                        }
                    }
                else if (child is BoxPointItem)
                    {
                    var box = child as BoxPointItem;
                    box.ContactGroup.WireRouted = true;
                    if (box.NextContactGroup == null)
                        return;
                    box.NextContactGroup.WireRouted = true;
                    prevContactGroup = box.NextContactGroup;
                    nextWireId = box.NextContactGroup.UsingCord.DbId;
                    }
                
                }
            }

        /// <summary>
        /// Gives every segment returned by GetChildren the cord of the root slot socket. A cord id
        /// of zero or less leaves all segments unchanged.
        /// </summary>
        private void RouteSocketWire(BusMainPointItem root)
            {
            if (root.SlotSocket.UsingCord.DbId <= 0)
                return;

            IEnumerable<BusSegmentItem> segments = root.GetChildren<BusSegmentItem>();
            foreach (BusSegmentItem segment in segments)
                {
                segment.Wire.DbId = root.SlotSocket.UsingCord.DbId;
                }
            }

        /// <summary>Находит первую коробку на линии</summary>
        /// <param name="root">Корнеывая точка линии</param>
        /// <param name="index">Индекс найденной коробки или -1</param>
        private BoxPointItem FindFirstBox(BusMainPointItem root, out int index)
            {
            index = -1;
            for (int i = 0; i < root.Children.Count; i++)
                {
                var box = root.Children[i] as BoxPointItem;
                if (box != null)
                    {
                    index = i;
                    return box;
                    }
                }
            return null;
            }

        }
    }
