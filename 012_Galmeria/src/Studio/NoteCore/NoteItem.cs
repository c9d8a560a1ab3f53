/*
 * Base node for note pattern trees. It keeps a validity flag that paints the caption red when
 * false and pushes each change up to NoteItem ancestors. It resolves its schema table from the
 * nearest list parent that has a sub-object type, and it offers an empty menu and a no-op check
 * for subclasses to extend.
 */
using Galmeria.Platform;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.Studio.NoteCore
{
    /// <summary>
    /// Элемент шаблона строки нотариального действия. Стандартное представление.
    /// </summary>
    public class NoteItem : ItemComposite
    {
        private bool _isPatternValid;

        public NoteItem()
        {
            // The field starts false, so assigning true here runs the setter's full path and sets
            // the normal text color.
            IsPatternValid = true;
        }

        public bool IsPatternValid
        {
            get { return _isPatternValid; }
            set
            {
                // An unchanged value returns early, which also stops upward propagation once an
                // ancestor's state no longer changes.
                if (_isPatternValid == value)
                {
                    return;
                }
                _isPatternValid = value;
                if (_isPatternValid)
                {
                    TextColor = GalvaRio.Utils.SystemColors.ControlTextBrushColor;
                }
                else
                {
                    TextColor = CwColors.Red;
                }
                // Each change is reported to a NoteItem parent, which recomputes its own flag and,
                // if that flag changes, notifies its own parent in turn.
                NoteItem parentItem = Parent as NoteItem;
                if (parentItem != null)
                {
                    parentItem.ChildValidChanged(_isPatternValid);
                }
            }
        }

        public void ChildValidChanged(bool isValid)
        {
            // An invalid child makes the parent invalid at once. A child turning valid makes the
            // parent valid only if no other direct child is invalid: with child A invalid and
            // child B becoming valid, isValid ends false. The parent's previous state is replaced,
            // not combined.
            if (isValid)
            {
                foreach (IItem item in Children)
                {
                    NoteItem child = item as NoteItem;
                    if (child != null)
                    {
                        if (!child.IsPatternValid)
                        {
                            isValid = child.IsPatternValid;
                            break;
                        }
                    }
                }
            }
            IsPatternValid = isValid;
        }

        /// <summary>
        /// Выполнить проверку шаблона
        /// </summary>
        public virtual void DoChecking()
        {
        }

        /// <summary>
        /// Получить список пунктов контекстного меню элемента дерева
        /// </summary>
        public override System.Collections.Generic.List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            System.Collections.Generic.List<ContextMenuCommandItem> items
                = new System.Collections.Generic.List<ContextMenuCommandItem>();

            return items;
        }

        private DocSchema _docSchema;

        /// <summary>
        /// Получить схему базы данных
        /// </summary>
        public virtual DocSchema DocSchema
        {
            get
            {
                // The schema is taken from the NotePattern root on first access; a null result is
                // not cached and is fetched again on the next access.
                if (_docSchema == null)
                {
                    _docSchema = (MainParent as NotePattern).DocSchema;
                }
                return _docSchema;
            }
        }

        /// <summary>
        /// Получить таблицу схемы БД, соответствующую группе шаблона
        /// </summary>
        /// <value>Таблица БД</value>
        public virtual DocSchemaTable SchemaTable
        {
            get
            {
                // A list parent with a sub-object type decides the table. Otherwise the lookup
                // climbs to the next NoteItem ancestor and returns null at the top of the chain.
                // Nothing is cached, so the table is recomputed on every access.
                NoteStringListItem itemsString = Parent as NoteStringListItem;
                if (itemsString != null)
                {
                    System.Type subObjType = itemsString.SubObjectType;
                    if (subObjType != null)
                    {
                        return DocSchema.GetTable(subObjType);
                    }
                }
                NoteItem ownerItem = Parent as NoteItem;
                if (ownerItem != null)
                {
                    return ownerItem.SchemaTable;
                }
                return null;
            }
        }

        /// <summary>
        /// Можно ли удалить дочерний элемент
        /// </summary>
        /// <param name="item">Удаляемый элемент</param>
        public virtual bool AllowRemoveChild(NoteItem item)
        {
            // By default any child may be removed; NotePipelineItem checks this before offering
            // Remove.
            return true;
        }
    }
}
