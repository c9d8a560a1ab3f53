/*
 * Gives tool-strip items one shared setup. Each public method passes its item, a fixed control
 * name, a caption and an image key to Setup. Setup sets the name, text, tool tip and cached image,
 * and makes the item show only its picture.
 */
using System.Windows.Forms;
using Galmeria.Platform;

namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// Sets up the standard tool-bar buttons (name, picture, tool tip) the same way everywhere.
    /// </summary>
    public static class CreateButton
    {
        public static void Add(ToolStripItem item) { Setup(item, "addButton", "Добавить", Images.Add); }
        public static void Copy(ToolStripItem item) { Setup(item, "copyButton", "Копировать", Images.Copy); }
        public static void Erase(ToolStripItem item) { Setup(item, "eraseButton", "Удалить", Images.Erase); }
        public static void Up(ToolStripItem item) { Setup(item, "upButton", "Вверх", Images.Up); }
        public static void Down(ToolStripItem item) { Setup(item, "downButton", "Вниз", Images.Down); }
        public static void Categorize(ToolStripItem item) { Setup(item, "categorizeButton", "По категориям", Images.Categorize); }

        private static void Setup(ToolStripItem item, string name, string text, Images image)
        {
            item.Name = name;
            item.Text = text;
            item.ToolTipText = text;
            item.Image = ImageCache.GetImage(image);
            // With image-only display the caption is not drawn. Copying it into ToolTipText keeps
            // it visible on hover.
            item.DisplayStyle = ToolStripItemDisplayStyle.Image;
        }
    }
}
