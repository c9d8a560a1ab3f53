/*
 * Attribute for a property or field that holds the settings of a file reference as plain values: a
 * file name filter, editor and form types, a reference kind, an item type and two flags. Its
 * AttributeUsage leaves AllowMultiple at its default, so a member takes at most one. Type-valued
 * settings are stored as given and are not checked for what they derive from. FileNameFilter
 * starts as an empty string, FieldType starts at Default, and every other member starts as null or
 * false.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class DataFieldFileReferenceAttribute : PropertyAttribute
    {
        /// <summary>
        /// Preset default state is empty string.
        /// </summary>
        string _fileNameFilter = string.Empty;
        public string FileNameFilter
        {
            get { return _fileNameFilter; }
            set { _fileNameFilter = value; }
        }

        /// <summary>
        /// Holds a Type and not an instance, so any object of this type is created by code that
        /// reads the attribute.
        /// </summary>
        Type _fileEditor;
        public Type FileEditor
        {
            get { return _fileEditor; }
            set { _fileEditor = value; }
        }

        /// <summary>
        /// Preset default state is DataFieldFileReferenceType.Default.
        /// </summary>
        DataFieldFileReferenceType _fieldType = DataFieldFileReferenceType.Default;
        public DataFieldFileReferenceType FieldType
        {
            get { return _fieldType; }
            set { _fieldType = value; }
        }

        /// <summary>
        /// TableItemsType and GraphEditForm stay null unless set, whatever FieldType is, so readers
        /// that choose one of them by FieldType must handle null.
        /// </summary>
        Type _tableItemsType;
        public Type TableItemsType
        {
            get { return _tableItemsType; }
            set { _tableItemsType = value; }
        }

        Type _graphEditForm;
        public Type GraphEditForm
        {
            get { return _graphEditForm; }
            set { _graphEditForm = value; }
        }

        /// <summary>
        /// IsFixedPath and IsMainImage both start false.
        /// </summary>
        bool _isFixedPath;
        public bool IsFixedPath
        {
            get { return _isFixedPath; }
            set { _isFixedPath = value; }
        }

        bool _isMainImage;
        public bool IsMainImage
        {
            get { return _isMainImage; }
            set { _isMainImage = value; }
        }
    }
}
