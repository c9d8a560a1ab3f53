/*
 * A catalog folder in a tree that holds its own UGO item data in Tag. After CollectChildrenTag,
 * ChildrenTag holds that data plus the data of every nested CatalogItem below it. Collection
 * recurses depth first, and each child rebuilds its list before the parent appends it.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Platform;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    internal sealed class CatalogItem : ItemComposite
    {
        private List<UgoItemData> _childrenTag = new List<UgoItemData>();

        public CatalogItem(string name)
        {
            this.Text = name;
        }        

        public override Enum Image
        {
            get
            {
                return Galmeria.Platform.Images.FolderMd;
            }
        }

        public List<UgoItemData> Tag { get; set; }
        public List<UgoItemData> ChildrenTag { get { return _childrenTag; } }

        /// <summary>
        /// Example: parent Tag [a], child Tag [b], grandchild Tag [c] gives the parent ChildrenTag
        /// [a, b, c]. Tag must be non-null, since AddRange throws on null.
        /// </summary>
        public void CollectChildrenTag()
        {
            ChildrenTag.Clear();
            ChildrenTag.AddRange(Tag);
            foreach(CatalogItem ci in GetChildren<CatalogItem>())
            {
                ci.CollectChildrenTag();
                ChildrenTag.AddRange(ci.ChildrenTag);
            }
        }
    }
}
