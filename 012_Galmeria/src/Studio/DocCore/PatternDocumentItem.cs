using System.Collections.Generic;
using System.IO;
using Galmeria.Platform;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.DocCore
{
    /// <summary>
    /// The output document of a pattern: its children are the document columns, in output order.
    /// Subclasses add the settings of a document kind (templates, page sizes).
    /// </summary>
    [ItemSerializable]
    public class PatternDocumentItem : ItemComposite
    {
        public PatternDocumentItem()
        {
            Text = "Документ";
            Image = Images.Table;
        }

        /// <summary>
        /// The column with this text, or null.
        /// </summary>
        public PatternDocumentColumnItem GetColumn(string name)
        {
            foreach (PatternDocumentColumnItem column in GetChildren<PatternDocumentColumnItem>())
            {
                if (column.Text == name)
                    return column;
            }
            return null;
        }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> items = new List<ContextMenuCommandItem>();
            if (isReadOnly)
                return items;
            ContextMenuCommandItem addColumn = new ContextMenuCommandItem("Добавить колонку");
            addColumn.Image = Images.AddColumn;
            addColumn.ClickDelegate = AddColumnClick;
            addColumn.DisplayStyle = ItemDisplayStyle.Image;
            items.Add(addColumn);
            return items;
        }

        private void AddColumnClick(MenuItemClickEventArgs eventArgs)
        {
            Children.Add(new PatternDocumentColumnItem());
        }

        /// <summary>
        /// Lets the user pick a file with the given extension in the template folder; the name is
        /// returned relative to that folder. Cancelling, or a file outside the folder, keeps the
        /// current value.
        /// </summary>
        public static string SelectFile(string directory, string extension, string currentValue)
        {
            string path;
            string filter = string.Format("*.{0} | *.{0}", extension);
            string current = string.IsNullOrEmpty(currentValue) ? null : Path.Combine(directory, currentValue);
            if (!GalvaRio.Utils.FileDialog.ShowOpenDialog(out path, filter, current, directory))
                return currentValue;

            string fullDirectory = Path.GetFullPath(directory);
            string fullPath = Path.GetFullPath(path);
            if (!fullPath.ToLower().StartsWith(fullDirectory.ToLower()))
            {
                GalvaRio.Utils.MessageBox.Show("Необходимо указать файл внутри директории: \n" + fullDirectory);
                return currentValue;
            }
            return fullPath.Substring(fullDirectory.Length).TrimStart('\\', '/');
        }
    }
}
