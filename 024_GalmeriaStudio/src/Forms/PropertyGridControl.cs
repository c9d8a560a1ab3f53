/*
 * Hosts a WPF PropertyGridView inside WinForms through an ElementHost, so WinForms callers can use
 * it as an IPropertyGridControl. Nearly every member forwards straight to the inner view: flags,
 * selection calls, refresh and the value-changed event. Selection adds one step, unwrapping an
 * ObjectTypeDescriptor to the object it holds. The view is created in InitializeComponent, so
 * every member depends on the constructor having run first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galmeria.Studio.WPF;
using Galmeria.Studio.WPF.PropertyGrid;
using Galmeria.Reflection;
using System.Security.Permissions;
using System.Windows.Forms.Integration;

namespace Galmeria.Studio.Forms
{
	public class PropertyGridControl : UserControl, IPropertyGridControl
    {
        private System.ComponentModel.IContainer components;
        private ElementHost elementHost1;
        private PropertyGridView _propertyGrid;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Setting the host's Child is what places the WPF view inside this control. Filling the
        /// dock makes the grid follow the control's size.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost1 = new ElementHost();
            this._propertyGrid = new PropertyGridView();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = DockStyle.Fill;
            this.elementHost1.Location = new Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new Size(150, 150);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this._propertyGrid;
            // 
            // PropertyGridControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.elementHost1);
            this.Name = "PropertyGridControl";
            this.ResumeLayout(false);
        }

        public PropertyGridControl()
        {
            InitializeComponent();
        }

        public bool ShowToolStrip
        {
            get { return _propertyGrid.ShowToolbar; }
            set { _propertyGrid.ShowToolbar = value; }
        }

        public object[] SelectedObjects
        {
            get { return new object[]{}; }
            set { _propertyGrid.SelectObjects(value); }
        }

        public PropertyGridView PropertyGrid
        {
            get { return _propertyGrid; }
        }

        public bool IsReadOnly
        {
            get { return _propertyGrid.IsReadOnly; }
            set { _propertyGrid.IsReadOnly = value; }
        }

        public bool HelpVisible
        {
            get { return _propertyGrid.ShowDescription; }
            set { _propertyGrid.ShowDescription = value; }
        }

        /// <summary>
        /// Returns the wrapped object when the selection is an ObjectTypeDescriptor, and the
        /// selected object itself otherwise.
        /// </summary>
        public object Selection
        {
            get
            {
                if (SelectedObject is ObjectTypeDescriptor)
                    return ((ObjectTypeDescriptor)SelectedObject).Object;
                return SelectedObject;
            }
        }

        public void SelectObjects(object[] obj)
        {
            _propertyGrid.SelectObjects(obj);
        }

        public void SelectObjects(object[] obj, Type typeDescriptor)
        {
            _propertyGrid.SelectObjects(obj, typeDescriptor);
        }

        /// <summary>
        /// Handlers attach directly to the inner view's event, so the sender they receive comes
        /// from that view, not from this control.
        /// </summary>
        public event PropertyGridValueChangedEventHandler PropertyValueChanged
        {
            add { _propertyGrid.PropertyValueChanged += value; }
            remove { _propertyGrid.PropertyValueChanged -= value; }
        }

        /// <summary>
        /// Reads and writes the selection through the view's IPropertyGridControl interface rather
        /// than through its own class members.
        /// </summary>
        public object SelectedObject
        {
            get { return ((IPropertyGridControl)_propertyGrid).SelectedObject; }
            set { ((IPropertyGridControl)_propertyGrid).SelectedObject = value; }
        }

        public void RefreshPropertyGrid()
        {
            _propertyGrid.RefreshPropertyGrid();
        }

        public void SelectObject(IItemObject itemObject)
        {
            ((IPropertyGridControl)_propertyGrid).SelectObject(itemObject);
        }

        /// <summary>
        /// Calls the view's Select method, which differs from the IItemObject overload above that
        /// uses the interface's SelectObject.
        /// </summary>
        public void SelectObject(object obj)
        {
            _propertyGrid.Select(obj);
        }

    }
}
