/*
 * Edits one property in a modal dialog: takes its descriptor, the property and the current value,
 * and returns an object.
 */
using System.ComponentModel;

namespace Galmeria.Kit {
    public interface IModalEditor {
        object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value);
    }
}
