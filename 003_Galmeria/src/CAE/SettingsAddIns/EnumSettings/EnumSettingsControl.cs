/*
 * Hosts a property grid that fills the control and lets a caller show a list of enum setting
 * records for editing. SetData wraps the list in an item object and hands it to the grid as the
 * selected object, so the grid displays that object's properties.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using Galmeria.Reflection;
using Galmeria.Settings;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using TypeConverter = System.ComponentModel.TypeConverter;

namespace Galmeria.CAE.SettingsAddIns.EnumSettings
{
    public class EnumSettingsControl : UserControl
    {
        private IContainer components;
        private PropertyGridControl _propertyGridControl;        

        public EnumSettingsControl()
        {
            InitializeComponent();
            // The designer code turns the grid's tool strip on, so it has to be turned off here,
            // after InitializeComponent, for the strip to stay hidden.
            _propertyGridControl.ShowToolStrip = false;
        }

        public void SetData<T>(List<EnumSettingsRecord<T>> setting)
        {
            // Each call builds a new wrapper, and the grid shows only the most recently passed
            // list.
            var itemObject = new EnumSettingItemObject<T>(setting);
            _propertyGridControl.SelectObject(itemObject);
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
            _propertyGridControl = new PropertyGridControl();
            SuspendLayout();
            // 
            // _propertyGridControl
            // 
            _propertyGridControl.Dock = DockStyle.Fill;
            _propertyGridControl.HelpVisible = true;
            _propertyGridControl.IsReadOnly = false;
            _propertyGridControl.Location = new System.Drawing.Point(0, 0);
            _propertyGridControl.Name = "_propertyGridControl";
            _propertyGridControl.SelectedObject = null;
            _propertyGridControl.SelectedObjects = new object[0];
            _propertyGridControl.ShowToolStrip = true;
            _propertyGridControl.Size = new System.Drawing.Size(465, 342);
            _propertyGridControl.TabIndex = 0;
            // 
            // EnumSettingsControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_propertyGridControl);
            Name = "EnumSettingsControl";
            Size = new System.Drawing.Size(465, 342);
            ResumeLayout(false);
        }
    }
}
