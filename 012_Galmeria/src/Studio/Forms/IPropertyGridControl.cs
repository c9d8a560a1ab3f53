/*
 * A property grid shows an IItemObject or any selected object, can be refreshed, and raises
 * PropertyValueChanged.
 */
using Galmeria.Reflection;

namespace Galmeria.Studio.Forms {
    public interface IPropertyGridControl {
        void SelectObject(IItemObject itemObject);
        object SelectedObject { get; set; }
        void RefreshPropertyGrid();
        event PropertyGridValueChangedEventHandler PropertyValueChanged;
    }
}
