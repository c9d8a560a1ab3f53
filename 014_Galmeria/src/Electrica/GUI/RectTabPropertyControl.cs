using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Studio.WPF.PropertyGrid;

namespace Galmeria.Controls.UI.RectPropertyControl
{
    /// <summary>
    /// Свойства выбранного объекта сети (WPF, в ElementHost панели связей): сетка свойств Kit'а
    /// (PropertyGridView) над объектом; SelectedObject - его дескриптор.
    /// </summary>
    public class RectTabPropertyControl : System.Windows.Controls.UserControl
    {
        private readonly PropertyGridView _propertyGrid = new PropertyGridView();
        private ObjectTypeDescriptor _selectedObject;

        public RectTabPropertyControl()
        {
            Content = _propertyGrid;
        }

        /// <summary>
        /// Дескриптор показанного объекта (null, когда ничего не выбрано).
        /// </summary>
        public object SelectedObject
        {
            get { return _selectedObject; }
        }

        public void SelectObject(object itemObject)
        {
            if (itemObject == null)
            {
                _selectedObject = null;
                _propertyGrid.SelectObjects(new object[0]);
                return;
            }
            _selectedObject = new ObjectTypeDescriptor(itemObject, _propertyGrid.IsReadOnly);
            _propertyGrid.SelectObjects(new[] { itemObject });
        }

        /// <summary>
        /// Значение свойства изменено в сетке.
        /// </summary>
        public event PropertyGridValueChangedEventHandler PropertyValueChanged
        {
            add { _propertyGrid.PropertyValueChanged += value; }
            remove { _propertyGrid.PropertyValueChanged -= value; }
        }
    }
}
