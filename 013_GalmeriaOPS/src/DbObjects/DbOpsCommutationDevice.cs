/*
 * Catalog record for commutation devices that maps to the OpsCommutationDevice model type and
 * stores a device-type enum and an address count. The type drives the address count, which is
 * fixed at 1 for UNSOLDER_BOX. It also drives the category path, which puts a type-specific folder
 * before the base category. The empty-object reference sits in a static field, so every instance
 * shares it.
 */
namespace Galmeria.OPS.DbObjects
{
    using Galmeria.Data;
    using Galmeria.Reflection;
    using Galmeria.Studio.Reflection;

    [DataType(Name = "OpsCommutationDevice", Text = "Устройства коммутации (old)", Category = @"Устройства", Visible = false)]
    [ItemSerializable]
    public class DbOpsCommutationDevice : DbOpsDevice, IMultipleAddressDevice
    {
        /// <summary>
        /// Static, so SetEmptyObject on any instance replaces the reference that EmptyObjRef
        /// returns for all of them.
        /// </summary>
        private static IDbObject _dbEmptyRef;

        public override System.Type ObjectType()
        {
            return typeof(OpsCommutationDevice);
        }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        public static IDbObject EmptyObjRef
        {
            get
            {
                return _dbEmptyRef;
            }
        }

        private OpsCommutationDeviceEnum _dbCommutationDeviceType = OpsCommutationDeviceEnum.UNSOLDER_BOX;
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = "Тип устройства", Category = "2. Технические данные", DefaultValue = OpsCommutationDeviceEnum.UNSOLDER_BOX)]
        public OpsCommutationDeviceEnum DbCommutationDeviceType
        {
            get { return _dbCommutationDeviceType; }
            set { SetCategoryChangedValue(ref _dbCommutationDeviceType, value); }
        }

        /// <summary>
        /// Integer mirror of DbCommutationDeviceType, written through the same setter; the int is
        /// cast to the enum without a range check.
        /// </summary>
        public int DbCommutationDeviceTypeDbEnum
        {
            get
            {
                return (int)DbCommutationDeviceType;
            }
            set
            {
                DbCommutationDeviceType = (OpsCommutationDeviceEnum)value;
            }
        }

        private int _usedAddressCount = 1;
        [PropertyOrder(201)]
        [DynamicPropertyFilter("DbCommutationDeviceType", "1")]
        [DataFieldPrimitive(Text = "Количество адресов", Name = "UsedAddressCount", Category = "2. Технические данные", DefaultValue = 1)]
        public int UsedAddressCount
        {
            get
            {
                // For UNSOLDER_BOX the stored count is ignored and 1 is reported, so only other
                // types use the stored value.
                if (DbCommutationDeviceType == OpsCommutationDeviceEnum.UNSOLDER_BOX)
                {
                    return 1;
                }
                return _usedAddressCount;
            }
            set
            {
                // Negative input becomes 1 while zero is kept: setting -5 stores 1, setting 0
                // stores 0.
                if (value < 0)
                {
                    _usedAddressCount = 1;
                }
                else
                {
                    _usedAddressCount = value;
                }
            }
        }

        public override string DbCategory
        {
            get
            {
                // The type folder is joined to the base category with a backslash. An enum value
                // not listed below leaves the prefix empty, so the path starts with a backslash.
                string result = string.Empty;
                switch (DbCommutationDeviceType)
                {
                    case OpsCommutationDeviceEnum.UNSOLDER_BOX:
                        result += "Распаечные коробки";
                        break;
                    case OpsCommutationDeviceEnum.KZ_PROTECT_DEVICE:
                        result += "Устройства защиты от КЗ";
                        break;
                }
                return result + @"\" + base.DbCategory;
            }
        }

        public override System.Enum Image
        {
            // The same image is returned for every device type.
            get { return OpsImages.UnsolderBox; }
        }
    }
}
