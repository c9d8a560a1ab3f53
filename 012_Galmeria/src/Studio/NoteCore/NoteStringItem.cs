/*
 * Pipeline node that turns a data object into one line of text. Its mask is split at "<" and ">"
 * into literal and value parts, and the value parts are bound to fields of the current schema
 * table, which decides validity. Process renders either a rounded number, when the mask is a
 * single double or float field, or the filled-in mask. It then appends the output of child nodes,
 * joined with the splitter.
 */
using System;
using System.Collections.Generic;
using Galmeria.Design;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.NoteCore
{
    [ItemSerializable]
    public class NoteStringItem : NotePipelineItem
    {
        private string _mask = string.Empty;
        private List<MaskPart> _maskParts = new List<MaskPart>();

        public NoteStringItem()
        {
            Text = "Строка";
            Image = Images.Indicator_String;
        }

        [PropertyOrder(1)]
        [Property(Text = "Маска", EditorType = typeof (SelectObjectEditor), Category = "3. Маска")]
        [ItemPropertySerializable]
        public string Mask
        {
            get { return _mask; }
            // Every assignment reparses the mask, except while loading, when the parts stay as
            // they were until DoChecking parses them.
            set
            {
                _mask = value;
                ParseFieldMask();
            }
        }

        [PropertyOrder(2)]
        [Property(Text = "Корректный ввод:", Category = "3. Маска", ReadOnly = true)]
        public bool IsMaskValid { get; set; }

        /// <summary>
        /// Opens the mask editor on the schema table and returns the edited mask without assigning
        /// it. With no schema table, the current mask comes back unchanged.
        /// </summary>
        public string SelectMask()
        {
            using (var editor = DocCoreUtils.PatternMaskEditorFactory.CreateEditor())
            {
                editor.Mask = Mask;
                var schemaTable = SchemaTable;
                if (schemaTable == null)
                {
                    return Mask;
                }
                editor.SetRoot(schemaTable);
	            editor.ShowEditor();
                return editor.Mask;
            }
        }

        /// <summary>
        /// Rebuilds the parts and the validity flag. A value part is invalid when there is no
        /// schema table or its name is not a field of that table, and an unknown name gets a null
        /// Tag, so rendering skips it. Literal parts are always accepted.
        /// </summary>
        private void ParseFieldMask()
        {
            if(IsLoading)
            {
                return;
            }
            IsMaskValid = true;

            _maskParts = MaskPart.ParseMask(Mask, "<", ">");

            foreach (var maskPart in _maskParts)
            {
                if (!maskPart.IsValue) continue;
                if (SchemaTable == null)
                {
                    IsMaskValid = false;
                    continue;
                }
                var dataTableItem = SchemaTable.GetTableField(maskPart.Part);
                if (dataTableItem == null)
                {
                    IsMaskValid = false;
                }
                maskPart.Tag = dataTableItem;
            }
            SetIsPatternValid();
        }

        public List<MaskPart> MaskParts
        {
            get { return _maskParts; }
        }

        [DynamicPropertyFilter("HasChildren", "True", "Да")]
        [PropertyOrder(5)]
        [Property(Text = "Разделитель", Category = "4. Форматирование")]
        [ItemPropertySerializable]
        public string Splitter { get; set; }

        /// <summary>
        /// Количество знаков после запятой
        /// </summary>
        [Property(Text = "Количество знаков после запятой", Category = "4. Форматирование")]
        [DynamicPropertyFilter("CeilRound", "False", "Нет")]
        [PropertyOrder(6)]
        [ItemPropertySerializable]
        public int Precision { get; set; }

        [PropertyOrder(7)]
        [DynamicPropertyFilter("IsDigit", "True", "Да")]
        [Property(Text = "Округлять до большего целого", Category = "4. Форматирование")]
        [ItemPropertySerializable]
        public bool CeilRound { get; set; }

        [Property(Text = "HasChildren", Visible = false)]
        public bool HasChildren
        {
            get
            {
                return Children.Count > 0;
            }
        }

        /// <summary>
        /// True only for a one-part mask bound to a double or float property, which switches
        /// Process to numeric formatting.
        /// </summary>
        [Property(Text = "IsDigit", Visible = false)]
        public bool IsDigit
        {
            get
            {
                if (_maskParts.Count != 1)
                {
                    return false;
                }
                var field = _maskParts[0].Tag as DocSchemaTableField;
                if (field == null)
                {
                    return false;
                }
                return IsDigitType(field.PropertyInfo.PropertyType);
            }
        
        }

        private static bool IsDigitType(Type type)
        {
            if (type == typeof(double)) return true;
            if (type == typeof(float)) return true;
            return false;
        }

        private void SetIsPatternValid()
        {
            IsPatternValid = IsMaskValid;
        }

        public override void DoChecking()
        {
            ParseFieldMask();
        }

        /// <summary>
        /// Child output is appended after this node's own text, with Splitter added only once the
        /// text is non-empty. Own text "A" and children "B" and "C" with ";" give "A;B;C", while an
        /// empty own text gives "B;C". The result is always a single line.
        /// </summary>
        public override List<string> Process(object obj)
        {
            string tmp = IsDigit ? PropcessDigit(obj) : ProcessMask(obj);
            var childrenResult = base.Process(obj);
            foreach (var item in childrenResult)
            {
                if (!string.IsNullOrEmpty(tmp))
                {
                    tmp += Splitter;
                }
                tmp += item;
            }
            return new List<string>(new[] { tmp });
        }

        /// <summary>
        /// CeilRound ignores Precision. Otherwise Math.Round keeps Precision decimals and rounds
        /// halves to even, so 1.25 with Precision 1 gives 1.2, and 3.2 with CeilRound gives 4. The
        /// value is parsed from its own text, so the number format follows the current culture both
        /// ways.
        /// </summary>
        private string PropcessDigit(object obj)
        {
            var field = _maskParts[0].Tag as DocSchemaTableField;
            if (field == null)
            {
                return string.Empty;
            }
            var val = field.GetValue(obj);
            if (val == null)
            {
                val = string.Empty;
            }
            double res = double.Parse(val.ToString());
            if (CeilRound)
            {
                res = System.Math.Ceiling(res);
            }
            else
            {
                res = System.Math.Round(res, Precision);
            }
            return res.ToString();
        }

        /// <summary>
        /// Unlike DocRecordField.GetValue, enums print through ToString, and null values add
        /// nothing.
        /// </summary>
        private string ProcessMask(object obj)
        {
            string result = string.Empty;
            foreach (var maskPart in _maskParts)
            {
                if (!maskPart.IsValue)
                {
                    result += maskPart.Part;
                    continue;
                }
                var field = maskPart.Tag as DocSchemaTableField;
                if (field == null) continue;
                var val = field.GetValue(obj);
                if (val == null)
                {
                    val = string.Empty;
                }
                result += val;
            }
            return result;
        }

        /// <summary>
        /// Mask is assigned through its setter, so the copy parses it against its own schema table.
        /// </summary>
        public override IItem Copy()
        {
            var item = base.Copy() as NoteStringItem;
            item.Splitter = Splitter;
            item.Mask = Mask;
            item.Precision = Precision;
            item.CeilRound = CeilRound;

            return item;
        }
    }
}
