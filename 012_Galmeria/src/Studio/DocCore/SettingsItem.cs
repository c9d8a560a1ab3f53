/*
 * Keeps a list of pattern files, each a SettingFileItem child stored relative to the directory of
 * the settings file. Its context menu creates or adds a pattern through a file dialog rooted in
 * that directory; the chosen path is cut to a relative name and appended as a child. Subclasses
 * supply the child item, the pattern check and the creation of a new pattern file. ActivePattern
 * turns the current child back into a full path, and SetCurrent marks one child current and saves
 * the whole item to FileName.
 */
using System.IO;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.Studio.DocCore
{
    /// <summary>
    /// класс управления интерфейсом отображения фалов шаблонов и файлом привязки к текущему слою.
    /// </summary>
    public class SettingsItem : ItemComposite
    {
        /// <summary>
        /// Filled on the first read of Schema from SchemaName; later changes to SchemaName do not
        /// refresh it.
        /// </summary>
        private DocSchema _docSchema;

        public SettingsItem()
        {
            Text = "Шаблоны";
            Image = Images.NoteTemplate;
        }
        public DocSchema Schema
        {
            get
            {
                if (_docSchema == null)
                    _docSchema = DocSchema.GetSchema(SchemaName);
                return _docSchema;
            }
        }

        /// <summary>
        /// FileName has no such attribute and is set after loading, as the settings managers do.
        /// </summary>
        [ItemPropertySerializable]
        public string SchemaName { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// Returns the first current child's name combined with the settings file directory, e.g.
        /// FileName C:\Docs\set.xml and child a\p.xml give C:\Docs\a\p.xml; empty when no child is
        /// current. FileName must be set first.
        /// </summary>
        public string ActivePattern
        {
            get
            {
                foreach (SettingFileItem item in Children)
                {
                    if (item.IsCurrent)
                    {
                        return Path.Combine(Path.GetDirectoryName(FileName), item.FileName);
                    }
                }

                return string.Empty;
            }
            // The setter builds the same combined path for each child, compares it by exact string
            // equality and makes each match current, which also saves the settings file.
            set
            {
                foreach (SettingFileItem item in Children)
                {
                    if (Path.Combine(Path.GetDirectoryName(FileName), item.FileName) == value)
                    {
                        SetCurrent(item);
                    }
                }
            }
        }

        /// <summary>
        /// функция для загрузки контекстного меню в таблице отображения файлов
        /// </summary>
        public override System.Collections.Generic.List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var items = new System.Collections.Generic.List<ContextMenuCommandItem>();
            var newPatternItem = new ContextMenuCommandItem("Создать шаблон");
            newPatternItem.Image = Images.NoteTemplatNew;
            newPatternItem.ClickDelegate = CreatePatternClick;
            newPatternItem.DisplayStyle = ItemDisplayStyle.Image;
            items.Add(newPatternItem);

            var addPatternItem = new ContextMenuCommandItem("Добавить шаблон");
            addPatternItem.Image = Images.Add;
            addPatternItem.ClickDelegate = AddPatternClick;
            addPatternItem.DisplayStyle = ItemDisplayStyle.Image;
            items.Add(addPatternItem);
            return items;
        }


        private void AddPatternClick(MenuItemClickEventArgs eventArgs)
        {
            AddPattern();
        }

        private void AddPattern()
        {
            string path;
            // Pattern files must lie under this directory so that they can be stored relative to
            // it.
            var localDirectory = Path.GetFullPath(Path.GetDirectoryName(FileName));
            bool res = GalvaRio.Utils.FileDialog.ShowOpenDialog(out path, "*.xml | *.xml", null, localDirectory);
            if (res)
            {
                var fullPath = Path.GetFullPath(path);
                if (fullPath.ToLower().StartsWith(localDirectory.ToLower()))
                {
                    // A rejected file shows an error and adds nothing.
                    if (!CheckPattern(fullPath))
                    {
                        GalvaRio.Utils.MessageBox.Show("Выбранный файл шаблона некорректен.", "Ошибка", BvMessageBoxButton.OK, BvMessageBoxImage.Error);
                        return;
                    }

                    var item = CreateNewSettingFileItem();
                    item.FileName = fullPath.Remove(0, localDirectory.Length);
                    if (item.FileName.StartsWith("\\"))
                    {
                        item.FileName = item.FileName.Remove(0, 1);
                    }
                    this.Children.Add(item);
                }
                else
                {
                    GalvaRio.Utils.MessageBox.Show("Необходимо указать файл внутри директории: \n" + localDirectory);
                }
            }
        }

        /// <summary>
        /// Accepts every file here; subclasses can validate the chosen pattern.
        /// </summary>
        protected virtual bool CheckPattern(string filePath)
        {
            return true;
        }

        private void CreatePatternClick(MenuItemClickEventArgs eventArgs)
        {
            CreatePattern();
        }

        private void CreatePattern()
        {
            string path;
            var localDirectory = Path.GetFullPath(Path.GetDirectoryName(FileName));
            bool res = GalvaRio.Utils.FileDialog.ShowSaveDialog(out path, "*.xml | *.xml", null, localDirectory);
            if (res)
            {
                var fullPath = Path.GetFullPath(path);
                if (fullPath.ToLower().StartsWith(localDirectory.ToLower()))
                {
                    var item = CreateNewSettingFileItem();
                    item.FileName = fullPath.Remove(0, localDirectory.Length);
                    if (item.FileName.StartsWith("\\"))
                    {
                        item.FileName = item.FileName.Remove(0, 1);
                    }
                        // The child is added before the pattern file itself is created by
                        // CreateNewPattern.
                        this.Children.Add(item);
                    CreateNewPattern(fullPath);
                }
                else
                {
                    GalvaRio.Utils.MessageBox.Show("Необходимо указать файл внутри директории: \n" + localDirectory);
                }
            }
        }

        /// <summary>
        /// Subclasses return the concrete child item used by both the add and the create commands.
        /// </summary>
        protected virtual SettingFileItem CreateNewSettingFileItem()
        {
            return null;
        }

        protected virtual void CreateNewPattern(string filePath)
        {
        }

        /// <summary>
        /// Clears the flag on every child and sets it only on the one that is the same object as
        /// item, then saves the whole item to FileName; an item not among the children leaves none
        /// current.
        /// </summary>
        public void SetCurrent(SettingFileItem item)
        {
            foreach (SettingFileItem child in Children)
            {
                child.IsCurrent = false;
                if (item == child)
                {
                    child.IsCurrent = true;
                }
            }
            ItemSerializer.Serializer.Save(FileName, this);
        }
    }
}
