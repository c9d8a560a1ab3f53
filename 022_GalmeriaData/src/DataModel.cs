/*
 * Root persistent item of the data model; its children are data assemblies, and it can create data
 * bases and sources. It also keeps two registries. The first maps an old-field attribute type to a
 * converter. A converter delegate must be registered for a type with
 * AddOldFieldAttributeConverterDelegate before AddOldFieldConverter can attach fields to it. The
 * second maps data types to lists of database converters, looked up by type name. The model is
 * saved to and loaded from Path as XML.
 */
using System;
using System.Collections.Generic;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Forms;
using Galmeria.Platform;
using System.Reflection;
using Galmeria.Reflection;

namespace Galmeria.Data
{
    class DataModel : Galmeria.Studio.Solution.PersistentItem<object>, IDataModel
    {
        /// <summary>
        /// Pairs a conversion delegate with the fields whose old column names it handles.
        /// </summary>
        internal class OldFieldConverter
        {
            public OldFieldConverter(OldFieldConverterDelegate oldFieldConverter, Type dbType)
            {
                OldFieldConverterDelegate = oldFieldConverter;
                DbType = dbType;
                Attributes = new Dictionary<IDataField, DataOldFieldNameAttributeBase>();
            }

            public Type DbType { get; set; }
            private OldFieldConverterDelegate OldFieldConverterDelegate { get; set; }

            public Dictionary<IDataField, DataOldFieldNameAttributeBase> Attributes
            {
                get;
                private set;
            }

            /// <summary>
            /// True as soon as any registered field's old name exists in the source as a SQL column
            /// of the field's data type name; an empty map gives false.
            /// </summary>
            public bool NeedConvert(DataSource dataSource)
            {
                bool need = false;
                foreach (var kvp in Attributes)
                {
                    var df = kvp.Key;
                    var attr = kvp.Value;
                    if (dataSource.ContainsSqlColumn(attr.OldName, df.DataType.Name))
                    {
                        need = true;
                        break;
                    }
                }

                return need;
            }

            /// <summary>
            /// Passes the source, the given field map and the progress state to the delegate; does
            /// nothing when no delegate was given.
            /// </summary>
            public void RunConverter(DataSource dataSource, Dictionary<IDataField, DataOldFieldNameAttributeBase> currentConverters, IProgressState state)
            {
                if (OldFieldConverterDelegate != null)
                    OldFieldConverterDelegate(dataSource, currentConverters, state);
            }

        }

        /// <summary>
        /// Keyed by attribute type; the first registration for a type is kept.
        /// </summary>
        private readonly Dictionary<Type, OldFieldConverter> _oldFieldConvertersDelegates = new Dictionary<Type, OldFieldConverter>(); 

        public void AddOldFieldAttributeConverterDelegate(Type attributeType, OldFieldConverterDelegate oldFieldConverter)
        {
            // A second registration for the same type is ignored.
            if (!_oldFieldConvertersDelegates.ContainsKey(attributeType))
                _oldFieldConvertersDelegates.Add(attributeType, new OldFieldConverter(oldFieldConverter, attributeType));
        }

        /// <summary>
        /// The type must already be registered: otherwise TryGetValue leaves oldFieldConverter null
        /// and reading Attributes throws NullReferenceException.
        /// </summary>
        internal Dictionary<IDataField, DataOldFieldNameAttributeBase> GetOldFieldConverters(Type attributeType)
        {
            OldFieldConverter oldFieldConverter;
            _oldFieldConvertersDelegates.TryGetValue(attributeType, out oldFieldConverter);
            return oldFieldConverter.Attributes;
        }
        /// <summary>
        /// Returns the live dictionary, so callers' changes affect the model.
        /// </summary>
        internal Dictionary<Type,OldFieldConverter> GetOldFieldConverters()
        {
            return _oldFieldConvertersDelegates;
        }

        private readonly Dictionary<IDataType, List<IDbConverter>> _converters = new Dictionary<IDataType, List<IDbConverter>>();

        /// <summary>
        /// Dictionary.Add throws ArgumentException if this data type already has a list.
        /// </summary>
        public void AddConverters(IDataType dataType, List<IDbConverter> converters)
        {
            Converters.Add(dataType, converters);
        }

        /// <summary>
        /// Matches on the data type's Name and returns the first hit. When nothing matches, it
        /// returns a new empty list that the model does not keep.
        /// </summary>
        public List<IDbConverter> GetConverters(string name)
        {
            foreach (var kvp in Converters)
            {
                if (kvp.Key.Name == name)
                    return kvp.Value;
            }
            return new List<IDbConverter>();
        }

        private Dictionary<IDataType, List<IDbConverter>> Converters
        {
            get
            {
                return _converters;
            }
        } 
        #region IDataModel Members

        public DataModel() : base(null)
        {
            // Sets IsCategorized to true.
            IsCategorized = true;
        }

        public override Enum Image
        {
            get
            {
                // The first read with no image stores the default solution image, so later reads
                // return the stored value.
                return base.Image ?? (base.Image = Images.Solution);
            }
        }

        protected override IItemCollection<IItem> CreateItemCollection()
        {
            return new DataAssemblyCollection(this);
        }

        public DataAssemblyCollection DataAssemblies
        {
            get
            {
                return Children as DataAssemblyCollection;
            }
        }

        IDataAssemblyCollection IDataModel.DataAssemblies
        {
            get
            {
                return Children as IDataAssemblyCollection;
            }
        }

        public IDataBase CreateDataBase()
        {
            return new DataBase(this);
        }

        /// <summary>
        /// Returns null when no loaded assembly has the given full name.
        /// </summary>
        public IDataSource CreateDataSource(Assembly assembly)
        {
            foreach (var da in DataAssemblies)
            {
                if (da.AssemblyName == assembly.FullName)
                    return da.CreateSource();
            }
            return null;
        }

        /// <summary>
        /// Ignored when the attribute type has no registered converter. If a field is already
        /// mapped, its first old name is kept.
        /// </summary>
        internal void AddOldFieldConverter(Type attributeType, IDataField dataField,DataOldFieldNameAttributeBase oldFieldName)
        {
            OldFieldConverter oldFieldConverter;
            if (_oldFieldConvertersDelegates.TryGetValue(attributeType, out oldFieldConverter))
            {
                if (!oldFieldConverter.Attributes.ContainsKey(dataField))
                    oldFieldConverter.Attributes.Add(dataField, oldFieldName);
            }

        }

        [Reflection.PropertyAttribute(Text = "Наименование")]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        #endregion

        #region IItemProvider Members2

        /// <summary>
        /// Writes the whole model to Path through the XML serializer; Deserialize reads it back
        /// from the same path.
        /// </summary>
        protected override void Serialize()
        {
            DataModelXmlSerializer.Serialize(this, Path);
        }

        protected override void Deserialize()
        {
            DataModelXmlSerializer.Deserialize(this, Path);
        }

        #endregion
    }
}
