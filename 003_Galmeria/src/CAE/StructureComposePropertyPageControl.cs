using System;
using System.Windows.Forms.Integration;

namespace Galmeria.CAE
{
    /// <summary>
    /// The structure composer's property page (hosted by the composer's ElementHost): the properties of the selected
    /// structure object in the Studio's property grid; a changed value is reported to the composer.
    /// </summary>
    public class StructureComposePropertyPageControl : WindowsFormsHost
    {
        private readonly System.Windows.Forms.PropertyGrid _grid = new System.Windows.Forms.PropertyGrid();

        public StructureComposePropertyPageControl()
        {
            Child = _grid;
            _grid.PropertyValueChanged += (s, e) =>
            {
                if (PropertyValueChanged != null)
                    PropertyValueChanged(this, EventArgs.Empty);
            };
        }

        public event EventHandler PropertyValueChanged;

        /// <summary>The form the page's editors open their dialogs over.</summary>
        public System.Windows.Forms.Form ParentForm { get; set; }

        public void SelectObject(object obj)
        {
            _grid.SelectedObject = obj;
        }
    }
}
