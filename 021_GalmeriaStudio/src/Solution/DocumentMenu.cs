/*
 * Builds property-grid toolbar buttons for a selection of studio items by delegating to the menu
 * providers declared on the first item's wrapped object. Each IItemObject is unwrapped to its
 * Object, and the providers that PropertyGridMenuProviderAttribute names on that object's type
 * receive the unwrapped list. Their buttons are copied so that a click unwraps the clicked objects
 * again before it reaches the provider's own button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static GalvaRio.Utils;

namespace Galmeria.Studio.Solution
{
    using Galmeria.Studio.Forms;

    class DocumentMenu : IPropertyGridMenuProvider
    {
        #region IPropertyGridMenuProvider Members

        List<PropertyGridButtonCommandItem> IPropertyGridMenuProvider.GetToolStripItems(List<object> objs)
        {
            // The selection must be non-empty, because an empty list throws here.
            var obj = objs[0];
            var firstItemObject = obj as IItemObject;
            if (firstItemObject == null)
                return new List<PropertyGridButtonCommandItem>();

            obj = firstItemObject.Object;
            var items = new List<PropertyGridButtonCommandItem>();
            if (obj == null)
                return items;

            // Entries that are not IItemObject are dropped, so providers only ever see unwrapped
            // objects.
            var newlist = objs.OfType<IItemObject>().Select(itemObj => itemObj.Object).ToList();

            // Inherited attributes count, and each provider type is created through its
            // parameterless constructor. Types that do not implement IPropertyGridMenuProvider are
            // skipped.
            foreach (PropertyGridMenuProviderAttribute att in obj.GetType().GetCustomAttributes(typeof (PropertyGridMenuProviderAttribute), true))
            {
                var ip = Activator.CreateInstance(att.Provider) as IPropertyGridMenuProvider;
                if (ip != null)
                {
                    items.AddRange(ip.GetToolStripItems(newlist));
                }
            }

            var result = new List<PropertyGridButtonCommandItem>();
            foreach (var item in items)
            {
                // The original button is captured for each iteration so that each copy forwards to
                // its own source.
                var source = item;
                var copy= item.Copy();
                copy.Click += delegate(object s, PropertyGridButtonEventArg e)
                {
                    // The grid passes wrapped items in the event, so they are unwrapped again to
                    // match what the provider built its buttons for.
                    source.InvokeClick(new PropertyGridButtonEventArg(e.Objects.OfType<IItemObject>().Select(itemObj => itemObj.Object).ToList(), e.PropertyGrid));
                };

                result.Add(copy);
            }

            return result;
        }

        #endregion
    }
}
