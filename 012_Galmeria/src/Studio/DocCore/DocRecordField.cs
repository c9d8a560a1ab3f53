/*
 * Holds one cell of a grouped record together with its serialized form. A field either stands for
 * an output column and only carries a string, or is bound to a data object and a table column. In
 * the second case, the column's mask parts decide at construction what it extracts: a string built
 * from the mask, or a number for digital ADD columns. After records are merged, Value turns the
 * accumulated number into text through the column's expression and rounding, and GetProcessedValue
 * applies the column's document output mask. CompareTo first uses the raw sort value captured
 * while the string was built, then falls back to numbers or strings.
 */
using System;
using System.Collections.Generic;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.DocCore
{
    /// <summary>
    /// Serializable pair of column name and text value, produced by DocRecordField.GetItem.
    /// </summary>
    [ItemSerializable]
    public class DocRecordFieldItem : Item
    {
        [ItemPropertySerializable]
        public string ColumnName { get; set; }

        [ItemPropertySerializable]
        public string Value { get; set; }
    }
    
    public class DocRecordField : IComparable<DocRecordField>
    {
		private string _stringValue = string.Empty;
		private object _objectValue;
		private double _doubleValue;

        private readonly object _item;
        private PatternTableColumnItem _tableColumnItem;


        /// <summary>
        /// Builds an output-column field with no data object or table column. Value, CompareTo and
        /// GetProcessedValue read the table column, so they do not apply to it.
        /// </summary>
        public DocRecordField(PatternDocumentColumnItem columnItem)
	    {
		    DocumentColumnItem = columnItem;
	    }

		/// <summary>
		/// Reads the initial value from item once. Fields of any other column or add type stay
		/// empty or zero.
		/// </summary>
		public DocRecordField(object item, PatternTableColumnItem columnItem)
		{
			_item = item;
			_tableColumnItem = columnItem;

			if (columnItem.ColumnType == PatternGroupColumnType.CATEGORIZE)
			{
				_stringValue = GetStringValue();
			}
			if (columnItem.ColumnType == PatternGroupColumnType.NOT_CATEGORIZE)
			{
				_stringValue = GetStringValue();
			}
			if (columnItem.ColumnType == PatternGroupColumnType.ADD)
			{
				if (columnItem.AddColumnType == PatternGroupAddColumnType.STRING)
				{
					_stringValue = GetStringValue();
				}
				if (columnItem.AddColumnType == PatternGroupAddColumnType.DIGITAL)
				{
					_doubleValue = GetDigitalValue();
				}
			}
        }

        /// <summary>
        /// Uses the document column's text, so it needs a field built for an output column.
        /// </summary>
        public DocRecordFieldItem GetItem()
        {
            return new DocRecordFieldItem
            {
                ColumnName = DocumentColumnItem.Text,
                Value = StringValue
            };
        }

        /// <summary>
        /// Prefers the table column's target document column, so a data field and an output field
        /// for the same column share a name. Throws when neither column is set.
        /// </summary>
        public string DocFieldName
		{
			get
			{
				if (TableColumnItem != null)
				{
					return TableColumnItem.DocumentColumn;
				}
				if (DocumentColumnItem != null)
				{
					return DocumentColumnItem.Text;
				}

				throw new Exception("Invalid field");
			}
		}

        public PatternDocumentColumnItem DocumentColumnItem { get; private set; }

        public string StringValue
		{
			get { return _stringValue; }
			set { _stringValue = value; }
		}

        public double DoubleValue
		{
			get { return _doubleValue; }
			set { _doubleValue = value; }
		}

        public PatternTableColumnItem TableColumnItem
        {
            get
            {
                return _tableColumnItem;
            }
        }

		/// <summary>
		/// Only a one-part mask gives a number. A literal part is parsed as a constant, so a mask
		/// of "1" adds 1 per merged record and counts rows. A value part reads the bound property
		/// and parses its text. Any other mask, an unresolved part or unparsable text gives 0.
		/// </summary>
		private double GetDigitalValue()
		{
			double retValue = 0;

			if (TableColumnItem.MaskParts.Count != 1) return retValue;

			var maskPart = TableColumnItem.MaskParts[0];
			if (!maskPart.IsValue)
			{
				if (Double.TryParse(maskPart.Part, out retValue)) return retValue;
			}
			else
			{
				var docSchemaTableItem = maskPart.Tag as DocSchemaTableField;
                if (docSchemaTableItem == null) return retValue;
                var value = docSchemaTableItem.GetValue(_item);
                if (value != null && Double.TryParse(value.ToString(), out retValue)) return retValue;
            }
			
			return retValue;
		}

		private string GetStringValue()
		{
		    return GetValue(_item, TableColumnItem.MaskParts, out _objectValue);
		}

	    /// <summary>
	    /// Concatenates the literal parts and the text of the resolved value parts. Enum values go
	    /// through EnumManager, null values add nothing, and unresolved parts are skipped.
	    /// sortValue is set only for a one-part mask: ["No. ", &lt;Number&gt;] gives "No. 12" with
	    /// a null sortValue, while [&lt;Number&gt;] gives "12" with the boxed number.
	    /// </summary>
	    public static string GetValue(object item, List<MaskPart> maskParts, out object sortValue)
        {
            sortValue = null;
            var retString = string.Empty;

            foreach (var maskPart in maskParts)
            {
                if (!maskPart.IsValue)
                {
                    retString += maskPart.Part;
                    continue;
                }

                var fieldItem = maskPart.Tag as DocSchemaTableField;
                if (fieldItem == null) continue;

                var tmpValue = fieldItem.GetValue(item);
                if (tmpValue != null)
                {
                    if (tmpValue.GetType().IsEnum)
                    {
                        retString += EnumManager.GetStringValue(tmpValue.GetType(), tmpValue);
                    }
                    else
                    {
                        retString += tmpValue.ToString();
                    }
                }
                if (maskParts.Count == 1)
                {
                    sortValue = tmpValue;
                }
            }
            return retString;
        }

        public object ObjectValue
		{
			get { return _objectValue; }
			set { _objectValue = value; }
		}

		/// <summary>
		/// Without an output mask, returns Value. Otherwise literal parts are copied, and each
		/// value part is replaced by the Value of the record field whose column Text matches, or
		/// kept as its own text if none matches. With the parts "Total: " and &lt;Sum&gt;, and Sum
		/// at 42, the result is "Total: 42".
		/// </summary>
		public string GetProcessedValue(DocRecord record)
		{
			string retVal = string.Empty;

			if (string.IsNullOrEmpty(TableColumnItem.DocumentOutputMask))
			{
				return Value;
			}

			foreach (var mp in TableColumnItem.DocumentOutputMaskParts)
			{
				if (!mp.IsValue)
				{
					retVal += mp.Part;
					continue;
				}
				DocRecordField relatedField = record.GetFieldByText(mp.Part);
				if (relatedField == null)
				{
					retVal += mp.Part;
					continue;
				}
				retVal += relatedField.Value;
			}
			return retVal;
		}

		/// <summary>
		/// Text of the field after merging. String-typed columns return StringValue as it is, and
		/// the rest are computed from the summed number and rounded when the column asks for it.
		/// </summary>
		protected string Value
		{
			get
			{
				if (_tableColumnItem.ColumnType == PatternGroupColumnType.NOT_CATEGORIZE)
				{
					return StringValue;
				}

				if (_tableColumnItem.ColumnType == PatternGroupColumnType.CATEGORIZE)
				{
					return StringValue;
				}
				if (_tableColumnItem.AddColumnType == PatternGroupAddColumnType.STRING)
				{
					return StringValue;
				}
				double retValue = CalculateResultValue();
				if (_tableColumnItem.RoundType != RoundEnum.NotRound)
				{
					retValue = RoundRetValue(retValue);
				}
				return retValue.ToString();
			}
		}

	    /// <summary>
	    /// Rounds to a multiple of RoundPrecision by scaling. For 17.3 with precision 5 and
	    /// Ceiling, the steps give 3.46, then 4, then 20. Math.Round rounds halves to even here, so
	    /// 12.5 with precision 5 gives 2.5, then 2, then 10.
	    /// </summary>
	    private double RoundRetValue(double retValue)
		{
			retValue = retValue/_tableColumnItem.RoundPrecision;
			switch (_tableColumnItem.RoundType)
			{
				case RoundEnum.Round:
					retValue = Math.Round(retValue);
					break;
				case RoundEnum.Ceiling:
					retValue = Math.Ceiling(retValue);
					break;
				case RoundEnum.Floor:
					retValue = Math.Floor(retValue);
					break;
				default:
					// NotRound never reaches this switch, because Value checks for it first.
					throw new ArgumentOutOfRangeException();
			}
			retValue = retValue*_tableColumnItem.RoundPrecision;
			return retValue;
		}

		/// <summary>
		/// Falls back to the summed DoubleValue when there is no data object, column or expression.
		/// Otherwise the symbol PatternTableColumnItemResultValue receives the summed value, and
		/// every other symbol is read from this field's own data object through the column's
		/// coefficient fields. An unknown symbol throws. The result of Execute must be a boxed
		/// double for the cast to succeed.
		/// </summary>
		private double CalculateResultValue()
		{
			if (_item == null)
			{
				return DoubleValue;
			}
			if (_tableColumnItem == null)
			{
				return DoubleValue;
			}
            var expression = _tableColumnItem.Expression;
            if (expression == null)
			{
				return DoubleValue;
			}
			foreach (var symbol in expression.SymbolTable)
			{
				if (symbol.Name == "PatternTableColumnItemResultValue")
				{
					symbol.Value = DoubleValue;
				}
				else
				{
					var dataTableItem = _tableColumnItem.GetCoefTableField(symbol.Name);
					if (dataTableItem == null)
					{
						throw new Exception("Invalid Property info");
					}
                    symbol.Value = dataTableItem.GetValue(_item);
				}
			}
            return (double)expression.Execute();
        }

        /// <summary>
        /// Compares the captured sort values when this one is IComparable, and a null on the other
        /// side makes this one greater. Otherwise digital ADD columns compare numbers, and all
        /// other columns compare strings with String.CompareTo, which is culture-sensitive.
        /// </summary>
        public int CompareTo(DocRecordField other)
        {
            if (ObjectValue != null)
            {
                var comparable = ObjectValue as IComparable;
                if (comparable != null)
                {
                    if (other.ObjectValue == null)
                    {
                        return 1;
                    }
                    return comparable.CompareTo(other.ObjectValue);
                }
            }

            if (_tableColumnItem.ColumnType == PatternGroupColumnType.ADD && _tableColumnItem.AddColumnType == PatternGroupAddColumnType.DIGITAL)
                return DoubleValue.CompareTo(other.DoubleValue);

            return StringValue.CompareTo(other.StringValue);
        }
    }
}
