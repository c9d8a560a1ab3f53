/*
 * Serializable sort-table item for the UGO base, given the UGO database image, a fixed caption and
 * its own expand flag. CreateItem returns a fresh UgoSortTable, so every item created through it
 * carries the same defaults.
 */
using System.Drawing;
using System.Xml.Serialization;
using Galmeria.Kit;
using Galmeria.Platform;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using ItemSerializer = Galmeria.Studio.Reflection.ItemSerializer;

namespace Galmeria.Acad
{
    [ItemSerializable(Name = "UgoSortTable")]
    public class UgoSortTable : SortTableItem
    {
        public UgoSortTable()
        {
            Image = Galmeria.Platform.Images.UgoDb;
            Text = "База УГО";
            OwnExpandFlag = true;
        }
        protected override IItem CreateItem()
        {
            return new UgoSortTable();
        }
    }
}
