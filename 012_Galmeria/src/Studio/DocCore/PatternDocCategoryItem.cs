/*
 * Defines a document section node in a pattern tree. A new section starts with a default caption,
 * the category image and a trailing blank line, and it exposes its name and a grouping flag as
 * serializable editor properties. A section has no table of its own, so it finds one by asking its
 * parent group.
 */
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;

namespace Galmeria.Studio.DocCore
{
    /// <summary>
    /// Элемент шаблона документа. Раздел документа.
    /// </summary>
    [ItemSerializable]
    public class PatternDocCategoryItem : PatternGroupItem
    {
        #region Constructors
        public PatternDocCategoryItem()
        {
            Text = "Раздел";
            Image = Images.Category;
            HasEndSpaceLine = true;
        }
        #endregion

        [Property(
            Text = "Имя",
            Category = "Свойства поля")]
        [PropertyOrder(1)]
        [ItemPropertySerializable]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Overrides the base property, whose getter returns false and ignores writes, so that a
        /// section actually stores the flag.
        /// </summary>
        [Property(Text = "Группировать по разделу", Category = "Свойства поля")]
        [ItemPropertySerializable]
        [PropertyOrder(2)]
        public override bool DoCategoryGrouping { get; set; }
      
        /// <summary>
        /// A non-group parent, or no parent, ends the search with null; otherwise the parent
        /// answers, so the lookup climbs group by group.
        /// </summary>
        protected internal override PatternTableItem GetTableItem()
        {
            PatternGroupItem groupItem = Parent as PatternGroupItem;
            if (groupItem == null)
            {
                return null;
            }
            return groupItem.GetTableItem();
        }

    }
}
