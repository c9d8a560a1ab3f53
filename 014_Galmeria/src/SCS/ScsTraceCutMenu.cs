/*
 * Adds a single refresh button to the property grid for cable-line traces. GetToolStripItems
 * builds the button fresh on every call, whatever objects are passed in. Clicking it regenerates
 * only the first selected object, and only when that object is a ScsTraceCut.
 */
using System;
using System.Collections.Generic;
using Galmeria.Studio.Forms;
using Galmeria.Data;
using Galmeria.Reflection;

namespace Galmeria.SCS
{
    /// <summary>
    /// Меню трасс кабельных линий
    /// </summary>
    internal class ScsTraceCutMenu : IPropertyGridMenuProvider
    {
        /// <summary>
        /// Обновить
        /// </summary>
        void UpdateButtonClick(object sender, PropertyGridButtonEventArg eventArgs)
        {
            // Only the first selected object is used. Any other selected objects are ignored.
            ScsTraceCut obj = eventArgs.Objects[0] as ScsTraceCut;

            // When the first object is not a ScsTraceCut, the click does nothing.
            if (null != obj)
            {
                obj.Generate();
            }
        }

        /// <summary>
        /// The objs list is not read, so the same single button is returned for any selection.
        /// </summary>
        public List<PropertyGridButtonCommandItem> GetToolStripItems(List<object> objs)
        {
            List<PropertyGridButtonCommandItem> result = new List<PropertyGridButtonCommandItem>();

            PropertyGridButtonCommandItem generateButton 
                = new PropertyGridButtonCommandItem() { Image = Galmeria.ObjectLib.WireCommon.Images.Update, Text = "Обновить" };
            generateButton.Click += new EventHandler<PropertyGridButtonEventArg>(UpdateButtonClick);
            result.Add(generateButton);

            return result;
        }
    }
}
