/*
 * A serializable tree node that groups note styles to convert under one note type. Its children
 * are NotePatternConvertItem nodes added through the context menu, and NotePatternItems unwraps
 * them into a list of pattern items.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Platform;
using Galmeria.Studio.Commands;
using Galmeria.Studio.NoteCore;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE
{
    /// <summary>
    /// Uzel dlya opredeleniya standartov vynosok
    /// </summary>
    [ItemSerializable]
    public class NoteConvertItem : ItemComposite
    {

        public NoteConvertItem()
        {
        }

        public NoteConvertItem(string text, NoteTypeEnum noteType)
        {
            Text = text;
            NoteType = noteType;
        }

        /// <summary>
        /// Tip vynoski
        /// </summary>
        [ItemPropertySerializable]
        public NoteTypeEnum NoteType { get; set; }

        /// <summary>
        /// Spisok stilej vynosok dlya konvertirovaniya
        /// </summary>
        public List<NotePatternItem> NotePatternItems
        {
            get
            {
                // A new list is built on every read, so changes to it do not affect Children; a
                // child of any other type would throw InvalidCastException at the foreach cast.
                List<NotePatternItem> rezult = new List<NotePatternItem>();
                foreach (NotePatternConvertItem item in Children)
                {
                    rezult.Add(item.PatternItem);
                }
                return rezult;
            }
        }


        /// <summary>
        /// Formiruet menu na etom punkte dereva
        /// </summary>
        /// <param name="isReadOnly"></param>
        /// <returns></returns>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            // The same single entry is offered whether or not isReadOnly is set.
            List<ContextMenuCommandItem> returnValue = new List<ContextMenuCommandItem>();
            var addRequisit = new ContextMenuCommandItem("Добавить выноску");
            addRequisit.Image = Images.Add;
            addRequisit.ClickDelegate = AddClick;
            returnValue.Add(addRequisit);
            return returnValue;
        }

        /// <summary>
        /// Dobavlenie vynoski
        /// </summary>
        /// <param name="eventArgs"></param>
        private void AddClick(MenuItemClickEventArgs eventArgs)
        {
            NotePatternItem notePatternItem = CaeModule.NoteService.UserSelect();
            // A null result from UserSelect adds nothing.
            if (notePatternItem == null)
                return;

            Children.Add(new NotePatternConvertItem(notePatternItem));
        }
    }
}
