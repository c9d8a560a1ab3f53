/*
 * Supplies the rect property grid toolbar for DbUtilityUnit, with a single Delete button that
 * carries the selected object. A click removes the unit from its parent's children without asking.
 * If that parent is a DbKitItem, it then raises RectChildrens so the grid reloads the children.
 */
using System.Collections.Generic;
using Galmeria.Data;
using Galmeria.Kit.RectPropertyControl;
using Galmeria.Platform;
using Galmeria.Utils;

namespace Galmeria.Acad
{
    public class DbUtilityUnitRectMenu : IRectPropertyGridMenuProvider
    {
        #region IRectPropertyGridMenuProvider Members

        public List<RectPropertyGridButtonCommandItem> GetToolStripItems(object selectedObject)
        {
            List<RectPropertyGridButtonCommandItem> list = new List<RectPropertyGridButtonCommandItem>()
            {
                new RectPropertyGridButtonCommandItem() { Image = Galmeria.Platform.Images.Delete, Text = "Удалить", ToolTip = "Удалить", SelectedObject = selectedObject },
            };

            // The handler is attached to the only entry, the Delete button built just above.
            list[0].Click += DelClick;

            return list;
        }

        private void DelClick(object sender, RectPropertyGridButtonEventArg e)
        {
            DbUtilityUnit du = e.SelectedObject as DbUtilityUnit;
            // Clicks on anything other than a DbUtilityUnit are ignored.
            if (du == null) return;
            
            // The parent is read before the removal because it is still needed for the
            // notification afterwards.
            var composite = du.Parent as DbKitItem;

            du.Parent.Children.Remove(du);

            if (composite == null) return;

            composite.InvokePropertyChanged("RectChildrens");
        }

        #endregion
    }

}
