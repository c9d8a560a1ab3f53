/*
 * Describes a serializable note pattern whose kind, picked through NoteViewTypeProp, decides which
 * fixed string children it holds. A change of kind drops the old children and builds the set for
 * the new one. The kind, line, border, shelf and text settings are persisted, and TextStyleValues
 * supplies style names from the drawing. Children cannot be removed individually, and Copy carries
 * the extra settings onto the base copy.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Design;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.NoteCore;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE
{
    [ItemSerializable]
    public class CaeNotePatternItem : NotePatternItem
    {
        /// <summary>
        /// Starts with no note kind and no leader arrow, assigning NoteViewType directly so the
        /// child rebuild in NoteViewTypeProp does not run.
        /// </summary>
        public CaeNotePatternItem()
        {
            base.AllowAddPipelines = false;
            NoteViewType = CadNoteTypeList.NO_TYPE;
            ArrowType = AcadNoteLineArrow.NO_LINE;
        }

        /// <summary>
        /// Stored kind; writing it never touches Children, so the constructor and Copy use it while
        /// the property grid edits NoteViewTypeProp.
        /// </summary>
        [ItemPropertySerializable]
        public CadNoteTypeList NoteViewType { get; set; }

        [Property(Text = "Вид выноски")]
        [PropertyOrder(2)]
        public CadNoteTypeList NoteViewTypeProp
        {
            get { return NoteViewType; }
            set
            {
                // Reassigning the current kind returns here, so typed texts survive; picking
                // DBL_TYPE twice keeps both existing children.
                if (NoteViewType == value)
                    return;

                NoteViewType = value;

                // Any real change clears all children first: switching FULL_TYPE to UP_LINE_TYPE
                // replaces three children with one fresh one.
                Children.Clear();

                switch (NoteViewType)
                {
                    case CadNoteTypeList.NO_TYPE:
                        break;

                    case CadNoteTypeList.UP_LINE_TYPE:
                        Children.Add(new NoteStringItem {Text = "Числитель"});
                        break;

                    case CadNoteTypeList.DBL_TYPE:
                        Children.Add(new NoteStringItem {Text = "Числитель"});
                        Children.Add(new NoteStringItem {Text = "Знаменатель"});
                        break;

                    case CadNoteTypeList.FULL_TYPE:
                        Children.Add(new NoteStringItem {Text = "Основной текст"});
                        Children.Add(new NoteStringItem {Text = "Числитель"});
                        Children.Add(new NoteStringItem {Text = "Знаменатель"});
                        break;

                    case CadNoteTypeList.MLIST_TYPE:
                        Children.Add(new NoteStringListItem {Text = "Список строк"});
                        break;

                    case CadNoteTypeList.INLINE_TEXT_TYPE:
                        Children.Add(new NoteStringItem {Text = "Текст элемента"});
                        break;

                    case CadNoteTypeList.INCLINE_TYPE:
                        Children.Add(new NoteStringItem {Text = "Текст уклона"});
                        break;

                    // An undefined value throws only after NoteViewType was stored and Children
                    // cleared, leaving the item with that value and no children.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        [Property(Text = "Наличие разделительной линии")]
        [ItemPropertySerializable]
        [PropertyOrder(3)]
        public bool HasSplitLine { get; set; }

        [Property(Text = "Наличие выносной линии")]
        [ItemPropertySerializable]
        [DynamicPropertyFilter("NoteType", "NOTE")]
        [PropertyOrder(4)]
        public bool HasOutLine { get; set; }

        [Property(Text = "Вид выносной линии")]
        [ItemPropertySerializable]
        [PropertyOrder(5)]
        public AcadNoteLineArrow ArrowType { get; set; }

        [Property(Text = "Наличие рамки")]
        [ItemPropertySerializable]
        [PropertyOrder(6)]
        public bool HasRectBorder { get; set; }

        private string _textStyle = string.Empty;

        [Property(Text = "Наличие полок для мультистроковой выноски")]
        [ItemPropertySerializable]
        [PropertyOrder(9)]
        [DynamicPropertyFilter("NoteViewTypeProp", new[] { "MLIST_TYPE", "4" })]
        public bool HasShelfLines { get; set; }


        [ItemPropertySerializable]
        [Property(Text = "Размер текста")]
        [PropertyOrder(10)]
        public double TextSize { get; set; }

        [ItemPropertySerializable]
        [PropertyOrder(8)]
        [Property(Text = "Стиль текста", TypeConverter = typeof (ValueListConverter<string>))]
        public string TextStyle
        {
            get { return _textStyle; }
            set { _textStyle = value; }
        }

        /// <summary>
        /// Each read asks the text style service again and returns a new list, so styles added to
        /// the drawing show up on the next read.
        /// </summary>
        public List<string> TextStyleValues
        {
            get
            {
                var result = new List<string>();
                string[] textStylesName = AcadServices.TextStyleService.GetDbTextStyles();
                result.AddRange(textStylesName);
                return result;
            }
        }


        /// <summary>
        /// Adds nothing, so children come from choosing a kind in NoteViewTypeProp.
        /// </summary>
        public override void CreateDefault()
        {
        }

        /// <summary>
        /// Refuses removal of any child, keeping the set built for the chosen kind intact.
        /// </summary>
        public override bool AllowRemoveChild(NoteItem item)
        {
            return false;
        }


        public override IItem Copy()
        {
            var result = base.Copy() as CaeNotePatternItem;
            result.HasOutLine = HasOutLine;
            result.HasRectBorder = HasRectBorder;
            result.HasShelfLines = HasShelfLines;
            result.HasSplitLine = HasSplitLine;
            result.ArrowType = ArrowType;
            // NoteViewType rather than NoteViewTypeProp, so the copy's Children stay as base.Copy
            // made them instead of being cleared and rebuilt.
            result.NoteViewType = NoteViewType;
            result.TextSize = TextSize;
            result.TextStyle = TextStyle;

            return result;
        }
    }
}
