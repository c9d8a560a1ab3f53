/*
 * Describes an access-control device as a catalogue data object and supplies a converter that
 * moves old records onto the device-type reference. The device's sub-kind, DbScaType, together
 * with DbOtherScaType for the user-defined kind, feeds DbCategory, which prefixes the base
 * category with a kind segment; both writes go through SetCategoryChangedValue. The converter
 * walks a data source, fills DeviceType from the legacy SystemTypeOld value, then clears that
 * value and saves the object.
 */
using System;
using System.Collections.Generic;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;

namespace Galmeria.OPS.DbObjects
{    
    [ItemSerializable()]
    [DbConverter(typeof(DbOpsSystemControlAccessDeviceConverter))]
    [DataType(Name = "OpsSystemControlAccessDevice", Text = "Система контроля управлением доступа" , Category="Устройства\\СКУД")]
    public class DbOpsSystemControlAccessDevice : DbOpsDevice, IDeviceType, IMultipleAddressDevice
    {

        /// <summary>
        /// Shared by all instances: SetEmptyObject on any one replaces it, and EmptyObjRef is null
        /// until then.
        /// </summary>
        static IDbObject _dbEmptyRef;
        public override Type ObjectType()
        {
            return typeof(OpsSystemControlAccessDevice);
        }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        public static IDbObject EmptyObjRef
        {
            get { return _dbEmptyRef; }
        }
        
        public DbOpsSystemControlAccessDevice()
        {
            ShowTree = false;
        }
      
        /// <summary>
        /// Plain backing field: DeviceType's setter assigns it without SetCategoryChangedValue,
        /// unlike the type and name fields below; the converter assigns it directly during
        /// migration.
        /// </summary>
        private DbOpsDeviceType _deviceType;
        
        [PropertyOrder(199)]
        [DataFieldParent(Name = "DeviceType", Text = "Тип устройства", Category = "2. Технические данные")]        
        public virtual DbOpsDeviceType DeviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }

        private OpsScaTypeEnum _dbScaType = OpsScaTypeEnum.ENTRANCE_CHECKER;

        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = "Тип оборудования СКУД", Category = "2. Технические данные", DefaultValue = OpsScaTypeEnum.ENTRANCE_CHECKER, AllowFilter = true)]
        [DynamicPropertyFilter("DbScaType","1","2","3","6")]
        public OpsScaTypeEnum DbScaType
        {
            get { return _dbScaType; }
            set { SetCategoryChangedValue(ref _dbScaType, value); }
        }

        /// <summary>
        /// Integer view of DbScaType; the cast is unchecked, and writes go through the typed
        /// setter.
        /// </summary>
        public int DbScaTypeDbEnum
        {
            get { return (int)DbScaType; }
            set { DbScaType = (OpsScaTypeEnum)value; }
        }

        private string _dbOtherScaType = "";

        [PropertyOrder(201)]
        [DynamicPropertyFilter("DbScaType", "6")]
        [DataFieldPrimitive(Text = "Тип пользовательского уст-ва", Category = "2. Технические данные")]
        public string DbOtherScaType
        {
            get { return _dbOtherScaType; }
            set { SetCategoryChangedValue(ref _dbOtherScaType, value); }
        }

        private int _usedAddressCount = 1;

        [DataFieldPrimitive(Text = "Количество адресов", Name = "UsedAddressCount", Category = "2. Технические данные", DefaultValue = 1)]
        [PropertyOrder(202)]
        public int UsedAddressCount
        {
            get { return _usedAddressCount; }
            set
            {
                // Negative counts become 1 and zero is stored as given. Unlike the point sensor,
                // the stored value is reported for every device kind.
                if (value < 0)
                    _usedAddressCount = 1;
                else
                    _usedAddressCount = value;
            }
        }

        public override string DbCategory
        {
            get
            {
                // Result has the form "<kind segment>\<base category>". For example, LOCK with
                // base X gives "Замок\X". OTHER uses DbOtherScaType when it is non-empty, else a
                // generic label. A kind with no case yields an empty segment and a leading
                // backslash.
                string dopCategoryName = string.Empty;
                switch (DbScaType)
                {
                    case OpsScaTypeEnum.RESERVE_POWER_SUPPLY:
                        dopCategoryName += "РИП (резервные источники питания)";
                        break;
                    case OpsScaTypeEnum.ENTRANCE_CHECKER:
                        dopCategoryName += "Считыватели на вход";
                        break;
                    case OpsScaTypeEnum.EXIT_CHECKER:
                        dopCategoryName += "Считыватели на выход";
                        break;
                    case OpsScaTypeEnum.BUTTON_ON_EXIT: 
                        dopCategoryName += "Кнопки на выход";
                        break;
                    case OpsScaTypeEnum.LOCK:
                        dopCategoryName += "Замок";
                        break;
                    case OpsScaTypeEnum.SENSOR_CONDITION_OF_DOOR:
                        dopCategoryName += "Датчики состояния двери";
                        break;
                    case OpsScaTypeEnum.OTHER:
                        if (!String.IsNullOrEmpty(DbOtherScaType))
                            dopCategoryName += DbOtherScaType;
                        else
                            dopCategoryName += "Польз. тип";
                        break;
                }
                return dopCategoryName + @"\" + base.DbCategory;
            }
        }
    }

    /// <summary>
    /// Данный конвертер используется для конвертации из старого типа устройства в новый.
    /// </summary>
    public class DbOpsSystemControlAccessDeviceConverter : IDbConverter
    {
        public void Convert(IDataTypedSource dataTypedSource)
        {
            // Only objects that are DbOpsSystemControlAccessDevice with a SystemTypeOld other than
            // NO are touched; every other object is skipped without saving.
            foreach (IDataObject dataObject in dataTypedSource.DataObjects)
            {
                DbOpsSystemControlAccessDevice device = dataObject.Object as DbOpsSystemControlAccessDevice;
                if (device != null && device.SystemTypeOld != OpsSystemType.NO)
                {
                    // The first type returned for the old system type is chosen. If none exists,
                    // DeviceType is left unchanged, but the record is still cleared and saved.
                    List<DbOpsDeviceType> trainTypes = DbOpsDeviceType.GetTrainTypes(device.SystemTypeOld, dataTypedSource.DataSource);
                    if (trainTypes.Count != 0)
                    {
                        device.DeviceType = trainTypes[0];
                    }
                    // Resetting to NO before saving makes a later run skip this object, so each
                    // record is converted once.
                    device.SystemTypeOld = OpsSystemType.NO;
                    dataObject.SaveObject(device);
                }
            }
        }

        public int PriorityLevel
        {
            get { return 1; }
        }
    }
}
