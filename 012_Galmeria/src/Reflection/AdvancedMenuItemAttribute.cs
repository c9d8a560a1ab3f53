/*
 * Base for attributes on properties or fields that supply extra context-menu commands for a given
 * property descriptor and object instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Studio.Tree;

namespace Galmeria.Reflection
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public abstract class AdvancedMenuItemAttribute : Attribute
    {
        public abstract IEnumerable<ContextMenuCommandItem> GetMenuItems(PropertyDescriptor property, object instance);
    }
}
