/*
 * The handler shape for the property grid's PropertyValueChanged event.
 */
namespace Galmeria.Studio.Forms {
    public delegate void PropertyGridValueChangedEventHandler(object sender, PropertyGridValueChangedEventArgs e);
}
