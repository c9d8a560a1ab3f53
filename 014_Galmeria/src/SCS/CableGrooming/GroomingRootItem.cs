/*
 * Builds a two-level categorized tree. The root holds one canal node per mount system, and each
 * segment node is filed under the canal node for its canal's database record. DoGrooming walks the
 * canal nodes, then the segment nodes inside each one, and grooms every segment in turn.
 */
using System;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Studio.Tree;

namespace Galmeria.SCS.CableGrooming
{
    sealed class GroomingRootItem : ItemComposite
    {
        public GroomingRootItem()
        {
            Text = "Участки";
            IsCategorized = true;
        }
        public void Add(GroomingSegmentItem gsi)
        {
            foreach (IItem item in Children)
            {
                var cItem = item as GroomingCanalItem;
                if(cItem == null) continue;
                // Matching is by reference, so two distinct but equal mount-system objects get
                // separate canal nodes.
                if (!ReferenceEquals(cItem.MountSystem, gsi.Canal.Db)) continue;
                cItem.Children.Add(gsi);
                return;
            }
            // Reached only when no existing canal node matched; the new node is appended after the
            // existing children.
            var groomingCanalItem = new GroomingCanalItem(gsi.Canal.Db); 
            groomingCanalItem.Children.Add(gsi);
            Children.Add(groomingCanalItem);
        }

        public override Enum Image
        {
            get { return Images.List; }
        }

        public void DoGrooming()
        {
            foreach (GroomingCanalItem canalItem in GetChildren<GroomingCanalItem>())
            {
                foreach (GroomingSegmentItem segItem in canalItem.GetChildren<GroomingSegmentItem>())
                {
                    segItem.DoGrooming();
                }
            }
        }
    }
}
