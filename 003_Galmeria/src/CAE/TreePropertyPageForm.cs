/*
 * Shows a dialog with a property-page tree above an OK/Cancel button bar. A caller sets the root
 * object and can also set an item filter. The caller then reads SelectedItem, which takes the
 * current selection straight from the tree.
 */
using System;
using System.Windows.Forms;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;


namespace Galmeria.CAE
{
    public class TreePropertyPageForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Buttons _buttons;
        private TreePropertyPage _tree;

        /// <summary>
        /// Reads the tree's selection on each access, so the value always matches what the tree
        /// shows at that moment.
        /// </summary>
        public Acad.IAcadObject SelectedItem { get { return _tree.TreeSelectedItem; } }

        public TreePropertyPageForm()
        {
            InitializeComponent();            
        }

        public void SetRoot(Acad.IAcadObject itemContainer)
        {
            _tree.SetRoot(itemContainer);
            // Selecting the root right after setting it makes SelectedItem return the container
            // until the user picks another node.
            _tree.SelectObject(itemContainer);
        }

        public void SetFilter(Predicate<IItem> filter)
        {
            _tree.SetFilter(filter);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _buttons = new Buttons();
            _tree = new TreePropertyPage();
            SuspendLayout();
            // 
            // _buttons
            // 
            _buttons.ButtonsFlags = ButtonsFlags.OK | ButtonsFlags.Cancel;
            _buttons.Dock = DockStyle.Bottom;
            _buttons.Location = new System.Drawing.Point(0, 375);
            _buttons.Name = "_buttons";
            _buttons.Size = new System.Drawing.Size(648, 30);
            _buttons.TabIndex = 1;
            // 
            // _tree
            // 
            _tree.Dock = DockStyle.Fill;
            _tree.Location = new System.Drawing.Point(0, 0);
            _tree.Name = "_tree";
            _tree.Size = new System.Drawing.Size(648, 375);
            _tree.TabIndex = 2;
            // 
            // TreePropertyPageForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(648, 405);
            Controls.Add(_tree);
            Controls.Add(_buttons);
            MinimumSize = new System.Drawing.Size(656, 439);
            Name = "TreePropertyPageForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Страница свойств";
            ResumeLayout(false);
        }
    }
}
