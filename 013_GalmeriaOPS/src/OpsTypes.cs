/*
 * Defines a stored device-type record that pairs a display name with an OpsSystemType kind, plus a
 * converter the data layer can run on a data source. The converter's Convert forwards to
 * CreateDefault, which fills an empty source with six named types through AddType. GetTrainTypes
 * looks up the source registered for this class in an IDataSource and filters its records by kind.
 * ToString returns DbName, so a record shows by its name wherever it is rendered as text.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Reflection;

namespace Galmeria.OPS
{
    #region OpsDeviceType

    public class DbOpsDeviceTypeConverter : IDbConverter
    {
        /// <summary>
        /// Seeding is left to CreateDefault, so running Convert on a source that already holds any
        /// object adds nothing.
        /// </summary>
        public void Convert(IDataTypedSource dataTypedSource)
        {
            DbOpsDeviceType.CreateDefault(dataTypedSource);
        }

        public int PriorityLevel
        {
            get
            {
                return 0;
            }
        }
    }

    [DbConverter(typeof(DbOpsDeviceTypeConverter))]
    [DataType(Name = "DbOpsDeviceType", Text = "Типы устройств", Category = "Типы")]
    public class DbOpsDeviceType : IDbIdProvider, INotSpecExtraEquipment
    {
        #region Private Fields

        private string _dbName = null;

        #endregion Private Fields

        #region Public Properties

        [DataFieldPrimitive(Name = "DbName", Text = "Имя", Main = true)]
        [PropertyOrder(101)]
        public string DbName
        {
            get
            {
                return this._dbName;
            }
            set
            {
                this._dbName = value;
            }
        }
        #endregion Public Properties
        
        #region Public Methods

        /// <summary>
        /// Seeds only an empty source. Any existing object makes this return without changes, so it
        /// never adds kinds that are missing from a partly filled source. One entry is added for
        /// each of SECURITY, FIRE, TECHNIC, SCA, NOTIFY and ANY.
        /// </summary>
        public static void CreateDefault(IDataTypedSource ds)
        {
            if (ds.DataObjects.Count != 0)
                return;
            AddType("Охранный", OpsSystemType.SECURITY, ds);
            AddType("Пожарный", OpsSystemType.FIRE, ds);
            AddType("Технологический", OpsSystemType.TECHNIC, ds);
            AddType("СКУД", OpsSystemType.SCA, ds);
            AddType("Оповещение", OpsSystemType.NOTIFY, ds);
            AddType("Пользовательский", OpsSystemType.ANY, ds);
        }

        /// <summary>
        /// Builds a new list on each call, and the list is empty when nothing matches. Records
        /// whose Object is not a DbOpsDeviceType are skipped in every branch.
        /// </summary>
        public static List<DbOpsDeviceType> GetTrainTypes(OpsSystemType systemType, IDataSource db)
        {
            var dataTypedSource = db.DataTypedSources[typeof(DbOpsDeviceType)];
            var collection = new List<DbOpsDeviceType>();
            // For ANY, only concrete kinds are kept: FIRE_SECURITY, NO and ANY records are
            // dropped, so the seeded ANY-kind entry never appears in this result.
            if (systemType == OpsSystemType.ANY)
            {
                foreach (IDataObject dataObject in dataTypedSource.DataObjects)
                {
                    var dbOpsDeviceType = dataObject.Object as DbOpsDeviceType;
                    if (dbOpsDeviceType != null && dbOpsDeviceType.SystemType != OpsSystemType.FIRE_SECURITY && dbOpsDeviceType.SystemType != OpsSystemType.NO && dbOpsDeviceType.SystemType != OpsSystemType.ANY)
                        collection.Add(dbOpsDeviceType);
                }
                return collection;
            }
            foreach (IDataObject dataObject in dataTypedSource.DataObjects)
            {
                var dbOpsDeviceType = dataObject.Object as DbOpsDeviceType;
                if (dbOpsDeviceType != null)
                {
                    // The combined fire-security kind collects the types whose kind is FIRE or
                    // SECURITY.
                    if (systemType == OpsSystemType.FIRE_SECURITY)
                    {
                        if (dbOpsDeviceType.SystemType == OpsSystemType.FIRE || dbOpsDeviceType.SystemType == OpsSystemType.SECURITY)
                            collection.Add(dbOpsDeviceType);
                    }
                    else if (dbOpsDeviceType.SystemType == systemType)
                    {
                        // A single kind returns on the first match, so the list holds at most one
                        // record even when several share that kind. For example, two FIRE records
                        // give a list holding only the first one in source order.
                        collection.Add(dbOpsDeviceType);
                        return collection;
                    }
                }
            }
            return collection;
        }

        public override string ToString()
        {
            return DbName;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Unlike CreateDefault, this works on a non-empty source. It gathers the distinct kinds
        /// present and adds one entry for each of SECURITY, FIRE, SCA and NOTIFY that is absent;
        /// TECHNIC and ANY are not restored here. For example, a source holding only a FIRE record
        /// gains SECURITY, SCA and NOTIFY entries.
        /// </summary>
        private static void CheckDefaultTypes(IDataTypedSource ds)
        {
            var opsSystemTypeList = new List<OpsSystemType>();
            foreach (IDataObject dataObject in ds.DataObjects)
            {
                var dbOpsDeviceType = dataObject.Object as DbOpsDeviceType;
                if (dbOpsDeviceType != null && !opsSystemTypeList.Contains(dbOpsDeviceType.SystemType))
                    opsSystemTypeList.Add(dbOpsDeviceType.SystemType);
            }
            if (!opsSystemTypeList.Contains(OpsSystemType.SECURITY))
                AddType("Охранный", OpsSystemType.SECURITY, ds);
            if (!opsSystemTypeList.Contains(OpsSystemType.FIRE))
                AddType("Пожарный", OpsSystemType.FIRE, ds);
            if (!opsSystemTypeList.Contains(OpsSystemType.SCA))
                AddType("СКУД", OpsSystemType.SCA, ds);
            if (opsSystemTypeList.Contains(OpsSystemType.NOTIFY))
                return;
            AddType("Оповещение", OpsSystemType.NOTIFY, ds);
        }

        /// <summary>
        /// AddNewDataObject runs before SaveObject so the new instance has a data object to be
        /// saved into. The entry's DbId stays 0.
        /// </summary>
        private static void AddType(string name, OpsSystemType type, IDataTypedSource ds)
        {
            var dataObject = ds.AddNewDataObject();
            var opsDeviceType = new DbOpsDeviceType();
            opsDeviceType.DbName = name;
            opsDeviceType.SystemType = type;
            dataObject.SaveObject(opsDeviceType);
        }

        #endregion Private Methods

        #region Public Properties
        /// <summary>
        /// A record's kind is NO until one is set, matching the DefaultValue declared for storage.
        /// </summary>
        private OpsSystemType _systemType = OpsSystemType.NO;
        [DataFieldPrimitive(Name = "SystemType", Text = "Тип", DefaultValue = OpsSystemType.NO, Visible = false)]
        [PropertyOrder(101)]
        public OpsSystemType SystemType
        {
            get
            {
                return this._systemType;
            }
            set
            {
                this._systemType = value;
            }
        }
        /// <summary>
        /// Integer view of SystemType that reads and writes the same field. The setter casts
        /// without a range check, so an int with no named enum member is stored as it is.
        /// </summary>
        public int SystemTypeDbEnum
        {
            get
            {
                return (int)this.SystemType;
            }
            set
            {
                this.SystemType = (OpsSystemType)value;
            }
        }

        int _dbId = 0;

        /// <summary>
        /// The attributes only choose how this value is edited and displayed. Nothing in this class
        /// validates or uses the number.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(Galmeria.Acad.DbIdConverter))]
        [Reflection.Property(Text = "Привязка к БД", Category = CAE.DbCategories.CommonParameter, ReadOnly = false)]
        [Reflection.PropPageButton(Text = "Привязка к БД", Icon = Galmeria.Data.Images.link_edit, HandlerType = typeof(DbIdEditorButtonHandler))]
        public int DbId
        {
            get
            {
                return _dbId;
            }
            set
            {
                _dbId = value;
            }
        }
        #endregion Public Properties
    }

    #endregion
}
