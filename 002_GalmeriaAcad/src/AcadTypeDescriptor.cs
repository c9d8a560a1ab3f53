using System.ComponentModel;
using Galmeria.Reflection;

namespace Galmeria.Acad
{
    /// <summary>
    /// Type descriptor of CAD objects in the property grid: its property descriptors save the
    /// edited objects as soon as a value is set.
    /// </summary>
    public class AcadTypeDescriptor : ObjectTypeDescriptor
    {
        public AcadTypeDescriptor(object obj)
            : base(obj)
        { }

        public AcadTypeDescriptor(ObjectTypeDescriptor owner, CustomPropertyDescriptor ownerProp, object obj)
            : base(owner, ownerProp, obj)
        { }

        public AcadTypeDescriptor(ObjectTypeDescriptor owner, CustomPropertyDescriptor ownerProp, IItemObject obj)
            : base(owner, obj)
        { }

        /// <summary>
        /// Saves the CAD objects edited through the root of this descriptor chain.
        /// </summary>
        public static void SaveChanges(ObjectTypeDescriptor owner)
        {
            if (owner == null)
                return;
            while (owner.Owner != null)
                owner = owner.Owner;
            foreach (object obj in GetEditedObjects(owner))
            {
                AcadObject acadObj = obj as AcadObject;
                if (acadObj != null)
                    acadObj.Save();
            }
        }

        protected override CustomPropertyDescriptor CreateCustomPropertyDescriptor(IItemProperty itemProperty)
        {
            return new AcadPropertyDescriptor(itemProperty);
        }

        protected override CollectionPropertyDescriptor CreateCollectionPropertyDescriptor(IItemProperty itemProperty)
        {
            return new AcadCollectionPropertyDescriptor(itemProperty);
        }
    }
}
