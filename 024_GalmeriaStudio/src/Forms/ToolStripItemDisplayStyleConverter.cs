/*
 * Maps the tree's ItemDisplayStyle values onto the matching WinForms ToolStripItemDisplayStyle
 * values.
 */
using System.Windows.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// A context-menu item's display style as a WinForms tool-strip item shows it.
    /// </summary>
    public static class ToolStripItemDisplayStyleConverter
    {
        public static ToolStripItemDisplayStyle ConvertDisplayStyle(ItemDisplayStyle style)
        {
            switch (style)
            {
                case ItemDisplayStyle.Text:
                    return ToolStripItemDisplayStyle.Text;
                case ItemDisplayStyle.Image:
                    return ToolStripItemDisplayStyle.Image;
                case ItemDisplayStyle.ImageAndText:
                    return ToolStripItemDisplayStyle.ImageAndText;
                // Any other value, including one with no matching case, maps to None, so the item
                // shows neither image nor text.
                default:
                    return ToolStripItemDisplayStyle.None;
            }
        }
    }
}
