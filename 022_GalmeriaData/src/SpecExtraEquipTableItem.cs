/*
 * Categorized tree item that copies its text, image and name from a typed data source. HasObject
 * reports whether any child SpecExtraEquipObjectItem holds the given data object.
 */
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
  class SpecExtraEquipTableItem : ItemComposite
  {

    public SpecExtraEquipTableItem(IDataTypedSource typedSource)
    {
      IsCategorized = true;
      Text = typedSource.Text;
      Image = typedSource.Image;
      Name = typedSource.Name;
    }

    public bool HasObject(IDataObject extraEquip)
    {
      foreach (Item item in Children)
      {
        var extraEquipItem = item as SpecExtraEquipObjectItem;
        // The test is reference equality on DataObject; children of other types are skipped.
        if (extraEquipItem != null && extraEquipItem.DataObject == extraEquip)
          return true;
      }

      return false;
    }
  }

}
