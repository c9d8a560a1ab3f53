using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Galmeria.Studio.Forms;
using Galmeria.Studio.NoteCore;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.DocCore
{
    /// <summary>
    /// Base of the DocCore dialogs: an OK / Cancel button strip at the bottom (Buttons closes the form
    /// with the matching DialogResult).
    /// </summary>
    public class DocCoreDialogForm : Form
    {
        protected readonly Buttons _buttons = new Buttons();

        public DocCoreDialogForm()
        {
            _buttons.ButtonsFlags = ButtonsFlags.OK | ButtonsFlags.Cancel;
            _buttons.Dock = DockStyle.Bottom;
            _buttons.Height = 30;
            ClientSize = new Size(400, 400);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(_buttons);
        }
    }

    /// <summary>
    /// Picks one schema table out of a list (IDocCoreUIService.SelectTables).
    /// </summary>
    public class SelectTableForm : DocCoreDialogForm
    {
        private readonly TreeControl _tree = new TreeControl();

        public SelectTableForm()
        {
            Text = "Выбор таблицы";
            _tree.Dock = DockStyle.Fill;
            Controls.Add(_tree);
            _tree.BringToFront();
        }

        public void SetTables(List<DocSchemaTable> tables)
        {
            _tree.ClearTree();
            foreach (var table in tables)
                _tree.AddRoot(table);
        }

        public DocSchemaTable SelectedTable
        {
            get { return _tree.SelectedItem as DocSchemaTable; }
        }
    }

    /// <summary>
    /// A DocCore dialog with a tree on the left and the property grid of the selected entry on the right.
    /// </summary>
    public class DocCoreTreeGridForm : DocCoreDialogForm
    {
        private readonly SplitContainer _split = new SplitContainer();
        private readonly TreeControl _tree = new TreeControl();
        private readonly PropertyGridControl _grid = new PropertyGridControl();

        public DocCoreTreeGridForm()
        {
            _split.Dock = DockStyle.Fill;
            _tree.Dock = DockStyle.Fill;
            _grid.Dock = DockStyle.Fill;
            _split.Panel1.Controls.Add(_tree);
            _split.Panel2.Controls.Add(_grid);
            _tree.PropertyGrid = _grid;
            Controls.Add(_split);
            _split.BringToFront();
        }

        protected void ShowRoot(IItem root)
        {
            _tree.ClearTree();
            _tree.AddRoot(root);
            _tree.ExpandRoot();
        }
    }

    /// <summary>
    /// Shows the document settings as a tree with the property grid of the selected entry.
    /// </summary>
    public class DocSettingsForm : DocCoreTreeGridForm
    {
        public DocSettingsForm()
        {
            Text = "Настройки документов";
            ClientSize = new Size(700, 500);
            _buttons.ButtonsFlags = ButtonsFlags.OK;
        }

        public void SetSettings(SettingsItem settingsItem)
        {
            ShowRoot(settingsItem);
        }
    }

    /// <summary>
    /// Asks for a new name; the old one is the starting text, description the prompt.
    /// </summary>
    public class RenameForm : DocCoreDialogForm
    {
        private readonly TextBox _nameBox = new TextBox();

        public RenameForm(string oldName, string description)
        {
            Text = "Переименовать";
            ClientSize = new Size(360, 90);
            var label = new Label { Text = description, Dock = DockStyle.Top, Height = 24 };
            _nameBox.Text = oldName;
            _nameBox.Dock = DockStyle.Top;
            Controls.Add(_nameBox);
            Controls.Add(label);
        }

        public string NewName
        {
            get { return _nameBox.Text; }
        }
    }

    /// <summary>
    /// Edits a mask of a pattern: the items of the roots (as far as Filter lets them) are listed, and
    /// a double click puts the item's name in angle brackets ("&lt;Number&gt;") into the mask.
    /// </summary>
    public class PatternMaskEditorForm : DocCoreDialogForm, IDocPatternMaskEditor
    {
        private readonly TreeControl _tree = new TreeControl();
        private readonly TextBox _maskBox = new TextBox();

        public PatternMaskEditorForm()
        {
            Text = "Маска";
            _maskBox.Dock = DockStyle.Top;
            _tree.Dock = DockStyle.Fill;
            _tree.DblClick += (s, e) => InsertItem(_tree.SelectedItem);
            Controls.Add(_tree);
            Controls.Add(_maskBox);
            _tree.BringToFront();
        }

        public string Mask
        {
            get { return _maskBox.Text; }
            set { _maskBox.Text = value; }
        }

        public Predicate<IItem> Filter
        {
            get { return _tree.VisibilityFilter; }
            set { _tree.VisibilityFilter = value; }
        }

        public void SetRoot(IItemComposite composite)
        {
            _tree.ClearTree();
            AddRoot(composite);
        }

        public void AddRoot(IItemComposite composite)
        {
            _tree.AddRoot(composite);
            _tree.ExpandRoot();
        }

        public void ShowEditor()
        {
            ShowDialog();
        }

        /// <summary>
        /// A schema field goes in under its PathName (the name the mask looks it up by), other items under Text.
        /// </summary>
        internal void InsertItem(IItem item)
        {
            if (item == null)
                return;
            var field = item as DocSchemaTableField;
            string tag = "<" + (field != null ? field.PathName : item.Text) + ">";
            int at = _maskBox.SelectionStart;
            _maskBox.Text = _maskBox.Text.Insert(at, tag);
            _maskBox.SelectionStart = at + tag.Length;
        }
    }

    /// <summary>
    /// Picks one note pattern (INoteSelectForm).
    /// </summary>
    public class NoteSelectForm : DocCoreDialogForm, INoteSelectForm
    {
        private readonly TreeControl _tree = new TreeControl();
        private NotePatternItem _selected;

        public NoteSelectForm()
        {
            Text = "Выбор примечания";
            _tree.Dock = DockStyle.Fill;
            Controls.Add(_tree);
            _tree.BringToFront();
        }

        public void AddNotes(List<NotePatternItem> notePatternItems)
        {
            foreach (var item in notePatternItems)
                _tree.AddRoot(item);
        }

        public NotePatternItem SelectedPatternItem
        {
            get { return _selected ?? _tree.SelectedItem as NotePatternItem; }
            set
            {
                _selected = value;
                if (value != null)
                    _tree.SelectedItem = value;
            }
        }

        public bool ShowForm()
        {
            if (ShowDialog() != DialogResult.OK)
                return false;
            _selected = _tree.SelectedItem as NotePatternItem;
            return _selected != null;
        }
    }
}
