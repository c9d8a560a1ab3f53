using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Studio.Tree;

namespace Galmeria.Reflection
{
    /// <summary>
    /// Base of the item types that describe their objects themselves (database tables, filters,
    /// settings records): a composite item whose derived class says which properties its objects
    /// have, what it creates and which types it accepts.
    /// </summary>
    public abstract class ItemType : ItemComposite, IItemType
    {
        private readonly List<IItemProperty> _itemPropertes = new List<IItemProperty>();

        public virtual Type Type
        {
            get { return null; }
        }

        public virtual List<IItemProperty> ItemPropertes
        {
            get { return _itemPropertes; }
        }

        public virtual object Editor { get; set; }

        public virtual TypeConverter TypeConverter { get; set; }

        public virtual object CreateInstance()
        {
            return Type != null ? Activator.CreateInstance(Type) : null;
        }

        public virtual bool IsTypeAssignableFrom(Type type)
        {
            return Type != null && type != null && Type.IsAssignableFrom(type);
        }
    }
}
