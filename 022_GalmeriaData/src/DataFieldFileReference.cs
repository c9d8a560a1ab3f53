/*
 * Stores a file reference in a column of the owner's data row. It also carries metadata that goes
 * across Copy: a file name filter, an editor type, a field kind, a table item type, a graph form
 * type, a fixed-path flag and a main-image flag. Writes go through BaseSetValue, which turns null
 * and data-object values into column values before touching the row. SetValue then commits the
 * owner's typed source. Reads return the raw column value, except that DBNull in a string column
 * comes back as an empty string.
 */
using System;
using System.Data;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    internal class DataFieldFileReference : DataField, IDataFieldFileReference
    {
        // Fields
        private string _fileNameFilter = string.Empty;
        private Type _fileEditor = null;

        /// <summary>
        /// Null becomes DBNull.Value and a data object is replaced by its Id, so passing a data
        /// object with Id 7 stores 7. Any other value is written unchanged. The owner must be a
        /// DataObject, because the cast result is dereferenced without a check.
        /// </summary>
        protected override void BaseSetValue(Galmeria.Reflection.IItemObject owner, object value)
        {
            if (value == null)
            {
                value = DBNull.Value;
            }
            else if (value is IDataObject)
            {
                value = (value as IDataObject).Id;
            }
            if ((owner as DataObject).DataRow[this.Name] != value)
            {
                (owner as DataObject).DataRow[this.Name] = value;
            }
        }

        /// <summary>
        /// Unlike BaseSetValue, this commits at once by calling AcceptChanges on the owner's typed
        /// source after the row write.
        /// </summary>
        public override void SetValue(Galmeria.Reflection.IItemObject owner, object value)
        {
            BaseSetValue(owner, value);
            (owner as DataObject).DataTypedSource.AcceptChanges();
        }

        public override object GetValue(Galmeria.Reflection.IItemObject owner)
        {
            object value = (owner as DataObject).DataRow[this.Name];
            // Only string columns get this substitution. DBNull in a column of any other type is
            // returned as DBNull.Value.
            if ((owner as DataObject).DataRow.Table.Columns[this.Name].DataType == typeof(string) &&
                value == DBNull.Value)
                value = "";
            return value;
        }

        public string FileNameFilter
        {
            get { return _fileNameFilter; }
            set { _fileNameFilter = value; }
        }

        public Type FileEditor
        {
            get { return _fileEditor; }
            // Null clears the editor. A non-null type must be FileEditor or derive from it;
            // otherwise an exception is thrown and the previously stored editor is kept.
            set
            {
                if (value != null)
                {
                    if (typeof(FileEditor).IsAssignableFrom(value))
                        _fileEditor = value;
                    else
                        throw new Exception(string.Format("\"{0}\" must be assignable from \"{1}\"", typeof(FileEditor).FullName, value.FullName));
                }
                _fileEditor = value;
            }
        }

        /// <summary>
        /// Returns a fresh instance with no settings; Copy below casts the base copy to this type
        /// and then fills in the file-reference settings.
        /// </summary>
        protected override IItem CreateItem()
        {
            return new DataFieldFileReference();
        }

        /// <summary>
        /// Every file-reference property is assigned onto the new field, and any new setting must
        /// be added here or copies will lose it. Type values are shared references and are not
        /// cloned.
        /// </summary>
        public override IItem Copy()
        {
            DataFieldFileReference sourceField = base.Copy() as DataFieldFileReference;

            sourceField.FileEditor = FileEditor;
            sourceField.FileNameFilter = FileNameFilter;
            sourceField.TableItemsType = TableItemsType;
            sourceField.FieldType = FieldType;
            sourceField.GraphEditForm = GraphEditForm;
            sourceField.IsFixedPath = IsFixedPath;
            sourceField.IsMainImage = IsMainImage;

            return sourceField;
        }

        private DataFieldFileReferenceType _fieldType = DataFieldFileReferenceType.Default;
        public DataFieldFileReferenceType FieldType
        {
            get { return _fieldType; }
            set { _fieldType = value; }
        }
        private Type _tableItemsType;
        public Type TableItemsType
        {
            get { return _tableItemsType; }
            set { _tableItemsType = value; }
        }
        private Type _graphEditForm;
        public Type GraphEditForm
        {
            get { return _graphEditForm; }
            set { _graphEditForm = value; }
        }
        private bool _isFixedPath;
        public bool IsFixedPath
        {
            get { return _isFixedPath; }
            set { _isFixedPath = value; }
        }
        private bool _isMainImage;
        public bool IsMainImage
        {
            get { return _isMainImage; }
            set { _isMainImage = value; }
        }
    }
}
