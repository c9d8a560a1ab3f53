/*
 * A dialog for editing a text template. The caller sets Format to load the current text into the
 * editor and Type to fill the list with that type's Children. Double-clicking a listed field
 * inserts its placeholder at the caret. Pressing OK copies the editor text back into the format
 * field, so Format returns the edited text only after OK.
 */
namespace Galmeria.Studio
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Galmeria.Studio;
    using Galmeria.Studio.Forms;
    using Galmeria.Studio.Tree;

    public class ColumnFormatForm : Form
    {
        private IContainer components;
        private RichTextBox richTextBox;
        private ListControl listControl;
        private Buttons buttons;
        private Splitter splitter;
        private string format;
        private ReportDataType type;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            richTextBox = new RichTextBox();
            splitter = new Splitter();
            listControl = new ListControl();
            buttons = new Buttons();
            SuspendLayout();
            // richTextBox
            richTextBox.BorderStyle = BorderStyle.None;
            richTextBox.Dock = DockStyle.Fill;
            richTextBox.Location = new Point(0, 0);
            richTextBox.Name = "richTextBox";
            richTextBox.Size = new Size(640, 219);
            richTextBox.TabIndex = 0;
            richTextBox.Text = "";
            // splitter
            splitter.Dock = DockStyle.Bottom;
            splitter.Location = new Point(0, 219);
            splitter.Name = "splitter";
            splitter.Size = new Size(640, 3);
            splitter.TabIndex = 3;
            splitter.TabStop = false;
            // listControl
            listControl.Dock = DockStyle.Bottom;
            listControl.Filter = null;
            listControl.ListView.Dock = DockStyle.Fill;
            listControl.ListView.HideSelection = false;
            listControl.ListView.Location = new Point(0, 0);
            listControl.ListView.MultiSelect = false;
            listControl.ListView.Name = "_listView";
            listControl.ListView.ShowGroups = false;
            listControl.ListView.ShowItemToolTips = true;
            listControl.ListView.Size = new Size(640, 170);
            listControl.ListView.TabIndex = 1;
            listControl.ListView.UseCompatibleStateImageBehavior = false;
            listControl.ListView.View = View.List;
            listControl.ListView.MouseDoubleClick += new MouseEventHandler(this.listControl_ListView_MouseDoubleClick);
            listControl.Location = new Point(0, 222);
            listControl.Name = "listControl";
            listControl.ShowGroups = false;
            listControl.ShowImages = false;
            listControl.Size = new Size(640, 170);
            listControl.Sorting = SortOrder.None;
            listControl.TabIndex = 1;
            // buttons
            buttons.AskSaveOnFormClose = false;
            buttons.ButtonsFlags = ButtonsFlags.OK | ButtonsFlags.Cancel;
            buttons.Dock = DockStyle.Bottom;
            buttons.Location = new Point(0, 392);
            buttons.Name = "buttons";
            buttons.Size = new Size(640, 30);
            buttons.TabIndex = 2;
            buttons.OK += new CancelEventHandler(this.buttons_OK);
            // ColumnFormatForm
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(640, 422);
            Controls.Add(richTextBox);
            Controls.Add(splitter);
            Controls.Add(listControl);
            Controls.Add(buttons);
            Name = "ColumnFormatForm";
            Text = "Шаблон";
            ResumeLayout(false);
        }

        public ColumnFormatForm()
        {
            InitializeComponent();
        }

        public string Format
        {
            get { return format; }
            set
            {
                format = value;
                richTextBox.Text = format;
            }
        }

        public ReportDataType Type
        {
            get { return type; }
            set
            {
                type = value;
                listControl.Items = type.Children;
            }
        }

        /// <summary>
        /// Only OK updates format; after Cancel, Format still holds the value it was given.
        /// </summary>
        private void buttons_OK(object sender, CancelEventArgs e)
        {
            format = richTextBox.Text;
        }

        private void listControl_ListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click on empty space returns no item and changes nothing.
            IItem item = listControl.HitTest(e.X, e.Y);
            if (item == null) {
                return;
            }
            // For example, a field whose Order is 3 inserts "{3}".
            string str = "{" + ((ReportDataField)item).Order + "}";
            // The text is split at SelectionStart and rebuilt. Any selected text stays in s1, so
            // it is kept rather than replaced.
            string s0 = richTextBox.Text.Substring(0, richTextBox.SelectionStart);
            string s1 = richTextBox.Text.Substring(richTextBox.SelectionStart);
            richTextBox.Clear();
            richTextBox.AppendText(s0);
            richTextBox.AppendText(str);
            richTextBox.AppendText(s1);
        }
    }
}
