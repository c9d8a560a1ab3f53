using System.ComponentModel;
using Galmeria.Reflection;

namespace Galmeria.Kit
{
    /// <summary>
    /// Helpers of the property editors: the object an editor really edits behind the wrappers the
    /// property grid hands it.
    /// </summary>
    public static class EditorHelper
    {
        /// <summary>
        /// The object behind a type descriptor (its owner) or an item object (its Object); any
        /// other object is itself.
        /// </summary>
        public static object GetObject(this object obj)
        {
            var descriptor = obj as ObjectTypeDescriptor;
            if (descriptor != null && descriptor.ItemObject != null)
                return descriptor.ItemObject.Object;
            var itemObject = obj as IItemObject;
            if (itemObject != null)
                return itemObject.Object;
            var typeDescriptor = obj as ICustomTypeDescriptor;
            if (typeDescriptor != null)
            {
                var owner = typeDescriptor.GetPropertyOwner(null);
                if (owner != null && owner != obj)
                    return GetObject(owner);
            }
            return obj;
        }
    }
}
