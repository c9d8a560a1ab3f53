/*
 * Offers one context-menu command that sets a property back to the default value of its declared
 * type, found by reflection when the menu is built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Studio.Tree;

namespace Galmeria.Reflection
{
  public class ResetValueMenuItemAttribute : AdvancedMenuItemAttribute
  {
    /// <summary>
    /// Binds GetDefaultGeneric to the runtime type t and invokes it, so default(T) is obtained for
    /// a type known only at run time: null for reference types and zero-filled for value types,
    /// e.g. int gives 0 and bool gives false.
    /// </summary>
    private object GetDefault(Type t)
    {
      var method = this.GetType().GetMethod("GetDefaultGeneric", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
          var genericMethod = method.MakeGenericMethod(t);
      return  genericMethod.Invoke(this, null);
    }


    private T GetDefaultGeneric<T>()
    {
      return default(T);
    }

    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(PropertyDescriptor property, object instance)
    {
      var res = new List<ContextMenuCommandItem>();
      // Computed once per menu build; the click handler reuses this captured value.
      var reset = GetDefault(property.PropertyType);
      var item = new ContextMenuCommandItem("Сбросить значение");
      item.ClickDelegate += args => property.SetValue(instance, reset);
      res.Add(item);
      return res;
    }
  }
}
