/*
 * Wraps one IDataField as a tree item used to build a filter. Its text, name, value reading,
 * editor, property type and type converter all come from the wrapped field. The filter value the
 * user enters is kept locally and turned into a condition by GetFilterString.
 */
using System;
using System.ComponentModel;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
	internal class DataFieldFilter : Item
	{
		#region public

		/// <summary>
		/// Copies only the field reference, so a copy made here or by CreateCopy starts with a null
		/// Value.
		/// </summary>
		public DataFieldFilter(DataFieldFilter fp)
		{
			_dataField = fp._dataField;
		}

		public DataFieldFilter(IDataField dataField)
		{
			_dataField = dataField;
		}

		/// <summary>
		/// Получить значение DataField класса
		/// IDataObject
		/// </summary>
		/// <param name="dataObj"></param>
		/// <returns></returns>
		public virtual object GetDataFieldValue(IDataObject dataObj)
		{
			return _dataField.GetValue(dataObj);
		}

		public virtual object GetEditor()
		{
			return _dataField.Editor;
		}

		public virtual Type GetPropertyType()
		{
			return _dataField.GetPropertyType();
		}

		#endregion public

		#region private

		protected IDataField _dataField;

		#endregion private

		#region Properties
		private object _value;

		public object Value
		{
			get { return _value; }
			set { _value = value; }
		}

        #endregion Properties

        #region Item Members

		public override string Text
		{
			get { return _dataField.Text; }
			// Assignments are ignored, because the text always comes from the wrapped field.
			set { }
		}

		public override string Name
		{
			get { return _dataField.Name; }
			set { }
		}

        public string GetFilterString()
        {
            // A null value adds no condition. Otherwise Text "Age" and value 5 give "[Age]==5;".
            if (_value == null) return string.Empty;
            return string.Format("[{0}]=={1};", Text, Convert.ToString(_value));
        }
		#endregion Item Members

        #region fun for designer
        internal virtual TypeConverter GetConverter()
	    {
            return _dataField.TypeConverter;
	    }

        internal virtual DataFieldFilter CreateCopy()
        {
            return new DataFieldFilter(this);
        }
        #endregion Methods
    }
}
