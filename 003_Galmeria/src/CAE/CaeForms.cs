using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.CAE.GUI;
using Galmeria.CAE.GUI.TreeAcadObject;
using Galmeria.CAE.MarkService;
using Galmeria.CAE.Report.UgoList;
using Galmeria.CAE.TableService;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE
{
    /// <summary>Asks whether a database is to be connected to the new project (the file is chosen next).</summary>
    public class TypeOfCreatingDbDialog : CaeObjectsEditForm
    {
        public TypeOfCreatingDbDialog()
        {
            Text = "Подключить базу данных к проекту?";
            Height = 120;
        }
    }

    /// <summary>Edits a text table on the drawing: its settings and its columns.</summary>
    public class CaeTableEditForm : CaeObjectsEditForm
    {
        public CaeTableEditForm()
        {
            Text = "Таблица";
        }

        public void SetTableData(AcadTableData tableData, AcadTextTable textTable)
        {
            var objects = new List<object> { tableData };
            objects.AddRange(tableData.Columns);
            SetObjects(objects);
        }
    }

    /// <summary>The net schema of the chosen objects as a tree (AcadNetView).</summary>
    public class AcadNetViewForm : Form
    {
        private readonly AcadNetView _view = new AcadNetView();

        public AcadNetViewForm()
        {
            Text = "Схема сети";
            Width = 480;
            Height = 560;
            StartPosition = FormStartPosition.CenterParent;
            _view.Dock = DockStyle.Fill;
            Controls.Add(_view);
        }

        public void setRoots(List<AcadObject> roots)
        {
            _view.SetRoots(roots);
        }
    }

    /// <summary>
    /// Edits a marking mask: the text box holds the mask, the list the type's [Markable] fields; a double click puts
    /// the field into the mask as &lt;field&gt;.
    /// </summary>
    public class CaeStampInfoEditorForm : Form
    {
        private readonly TextBox _mask = new TextBox();
        private readonly ListBox _fields = new ListBox();

        public CaeStampInfoEditorForm()
        {
            Text = "Маска";
            Width = 420;
            Height = 360;
            StartPosition = FormStartPosition.CenterParent;
            _mask.Dock = DockStyle.Top;
            _fields.Dock = DockStyle.Fill;
            _fields.DoubleClick += (s, e) =>
            {
                if (_fields.SelectedItem != null)
                    _mask.SelectedText = "<" + _fields.SelectedItem + ">";
            };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "ОК", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(_fields);
            Controls.Add(_mask);
            Controls.Add(buttons);
        }

        public string Mask
        {
            get { return _mask.Text; }
        }

        public void SetData(Type type, string mask)
        {
            _mask.Text = mask ?? string.Empty;
            _fields.Items.Clear();
            var info = new MarkableInfo { MarkType = type };
            CaeModule.MarkableService.LoadFields(info);
            foreach (var property in type.GetProperties())
            {
                var field = info.GetProperty(property.Name);
                if (field != null)
                    _fields.Items.Add(field.Name);
            }
        }
    }

    /// <summary>The selection-set wizard: the tree of selections; OK takes the chosen one.</summary>
    internal class CaeSelectionServiceForm : Form
    {
        private readonly TreeControl _tree = new TreeControl();

        public CaeSelectionServiceForm()
        {
            Text = "Выборки";
            Width = 360;
            Height = 480;
            StartPosition = FormStartPosition.CenterParent;
            _tree.Dock = DockStyle.Fill;
            var ok = new Button { Text = "Выбрать", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            AcceptButton = ok;
            Controls.Add(_tree);
            Controls.Add(ok);
        }

        /// <summary>The selection chosen, or null when the dialog was not closed with OK.</summary>
        public CaeSelectionItem SelectedItem
        {
            get { return DialogResult == DialogResult.OK ? _tree.SelectedItem as CaeSelectionItem : null; }
        }

        public void SetRoot(CaeSelectionRootItem root)
        {
            _tree.ClearTree();
            _tree.AddRoot(root);
            _tree.ExpandAll();
        }
    }

    /// <summary>A plan's scales: drawing units per millimetre and the paper scale.</summary>
    public class DwgDocumentForm : CaeObjectsEditForm
    {
        private class Scales
        {
            [System.ComponentModel.DisplayName("Единиц чертежа в мм")]
            public double UnitScale { get; set; }

            [System.ComponentModel.DisplayName("Масштаб листа 1:")]
            public double ScaleFactor { get; set; }
        }

        private readonly Scales _scales = new Scales();

        public DwgDocumentForm()
        {
            Text = "Масштаб плана";
            SetObjects(new object[] { _scales });
        }

        public double UnitScale
        {
            get { return _scales.UnitScale; }
            set { _scales.UnitScale = value; }
        }

        public double ScaleFactor
        {
            get { return _scales.ScaleFactor; }
            set { _scales.ScaleFactor = value; }
        }
    }

    /// <summary>The note conversion rules, each edited in the property grid.</summary>
    public class NoteConverterSettingsFrom : CaeObjectsEditForm
    {
        public NoteConverterSettingsFrom()
        {
            Text = "Правила преобразования выносок";
        }

        public void SetNoteConvertItems(List<NoteConvertItem> items)
        {
            SetObjects(items);
        }
    }

    /// <summary>The symbol legend's settings: the items of its configuration.</summary>
    public class UgoListSettingsForm : CaeObjectsEditForm
    {
        public UgoListSettingsForm()
        {
            Text = "Настройки перечня УГО";
        }

        public void SetData(UgoListItemRoot root)
        {
            var items = new List<object> { root };
            foreach (IItem child in root.Children)
                items.Add(child);
            SetObjects(items);
        }
    }

    /// <summary>The structure composer of an object (StructureComposeControl) as a dialog.</summary>
    public class StructureComposeForm : Form
    {
        private readonly StructureComposeControl _control = new StructureComposeControl();

        public StructureComposeForm()
        {
            Text = "Состав";
            Width = 720;
            Height = 520;
            StartPosition = FormStartPosition.CenterParent;
            _control.Dock = DockStyle.Fill;
            Controls.Add(_control);
        }

        public AcadObjectTreeControl TreeControl
        {
            get { return _control.TreeControl; }
        }

        /// <summary>Run with the object once the form has closed (an object's own page may set it).</summary>
        public Action<AcadObject> OnAfterCloseAction { get; set; }

        /// <summary>Set by the after-close action when the composer is to open again.</summary>
        public bool ShowAgain { get; set; }

        public void SetData(AcadObject obj)
        {
            _control.SetData(obj);
        }
    }

    /// <summary>The CAE tables (argument-value tables and the like) with their records.</summary>
    public class TableEditor : CaeObjectsEditForm
    {
        private readonly ITableServiceWizard _wizard;

        public TableEditor(List<ICaeColumnInfoTable> tables, ITableServiceWizard wizard)
        {
            Text = "Таблицы";
            _wizard = wizard;
            SetObjects(tables);
            FormClosed += (s, e) =>
            {
                if (DialogResult == DialogResult.OK)
                    _wizard.Save();
            };
        }
    }
}
