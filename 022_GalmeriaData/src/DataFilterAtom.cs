/*
 * Represents one comparison between a bracketed column name and a value. GetFilter renders it as
 * condition text with the value written inline rather than passed as a parameter. The constructor
 * sets the field, value and operator, and GetFilter chooses the formatting by the value's runtime
 * type.
 */
namespace Galmeria.Data
{
    public class DataFilterAtom : DataFilter
    {
        #region Constructors
        /// <summary>
        /// Leaves FieldName and Value null, so GetFilter returns an empty string until Value is
        /// set.
        /// </summary>
        public DataFilterAtom()
        {
        }

        public DataFilterAtom(string field, object value)
            : this (field, value, DataFilterType.Equals)
        {
        }


        public DataFilterAtom(string fieldName, object value, DataFilterType operation)
        {
            // для поддержки зарезервированных слов в имени 
            FieldName = "[" + fieldName + "]";
            Value = value;
            FilterType = operation;
        }
        #endregion
        #region Fields & Properties
        private string _fieldName;
        /// <summary>
        /// A name assigned here is used as is, without the brackets the constructor adds.
        /// </summary>
        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        private DataFilterType _filterType;
        public DataFilterType FilterType
        {
            get { return _filterType; }
            set { _filterType = value; }
        }

        private object _value;
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Возвращает строковый фильтр
        /// </summary>
        /// <returns></returns>
        public override string GetFilter()
        {
            string strFilter = "";
            if (Value == null) return strFilter;

            // Booleans and strings always compare with "=", whatever FilterType holds. A true
            // value gives " [Active] = True ".
            if (Value.GetType() == typeof(bool))
            {
                return " " + FieldName + " = " + Value + " ";
            }

            if (Value.GetType() == typeof(string))
            {
                // Single quotes are doubled so the literal stays closed: O'Neil becomes 'O''Neil'.
                return " " + FieldName + " = '" + ((string)Value).Replace("'", "''") + "' ";
            }
            // т.к. подставляется в запрос как строка то приводим к виду "." - SQLite не понимает ","(
            // конечно, лучше использовать query строку
            object value = Value;
            // Under a culture with a comma decimal separator, 2.5 prints as "2,5", and the replace
            // turns it into "2.5".
            if (Value.GetType() == typeof(double))
            {
                // The converted string is kept in a local, so the Value property still holds a double.
                value = Value.ToString().Replace(',', '.');
            }
            
            string strFieldName = " " + FieldName + " ";
            string strValue = " " + value + " ";
            // Добавляется пробел с обоих сторон, корректный запрос
            switch (FilterType)
            {
                case DataFilterType.Equals:
                    strFilter = strFieldName + "=" + strValue;
                    break;
                case DataFilterType.MoreThan:
                    strFilter = strFieldName + ">" + strValue;
                    break;
                case DataFilterType.LessThan:
                    strFilter = strFieldName + "<" + strValue;
                    break;
                case DataFilterType.LessOrEquals:
                    strFilter = strFieldName + "<=" + strValue;
                    break;
                case DataFilterType.MoreOrEquals:
                    strFilter = strFieldName + ">=" + strValue;
                    break;
                case DataFilterType.NotEquals:
                    strFilter = strFieldName + "<>" + strValue;
                    break;
            }

            return strFilter;
        }

        #endregion
    }
}
