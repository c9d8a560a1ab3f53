using System;
using System.Windows.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.SCS
{
  /// <summary>
  /// Shows an item tree in a WinForms tree view: one node per item (its Text, the item in Tag), the
  /// children of a composite below it; items the filter refuses are left out with their children.
  /// </summary>
  internal static class ItemTreeFiller
  {
    public static void Fill(TreeNodeCollection nodes, IItem item, Predicate<IItem> filter)
    {
      if (item == null || (filter != null && !filter(item)))
        return;
      TreeNode node = nodes.Add(item.Text ?? item.ToString());
      node.Tag = item;
      IItemComposite composite = item as IItemComposite;
      if (composite == null)
        return;
      foreach (IItem child in composite.Children)
        Fill(node.Nodes, child, filter);
    }
  }
}
