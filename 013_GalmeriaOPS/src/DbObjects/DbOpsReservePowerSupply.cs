/*
 * Describes a power-supply device type with its rated current, battery capacity and output
 * voltage. Its tree category is built from the enum text of DeviceType, placed in front of the
 * base category. The DeviceType setter notifies a category change after storing the new value, so
 * the notification sees the updated Category. The empty-object reference is held in a static field
 * shared by all instances.
 */
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Data = Galmeria.Data.DataFieldPrimitiveAttribute;

namespace Galmeria.OPS.DbObjects
{
    [ItemSerializable]
    [DataType(Name = "DbOpsReservePowerSupply", Text = @"Источники питания", Category = @"Устройства\Общие")]
    public class DbOpsReservePowerSupply : DbOpsDevice, IDbControlDevice
    {
        private DbOpsReservePowerSupplyType _deviceType;
        private static IDbObject _dbEmptyRef;

        [DataFieldPrimitive(Name = @"DeviceType", Text = @"Тип устройства", Category = "2. Технические данные",
            DefaultValue = DbOpsReservePowerSupplyType.UninterruptedPower)]
        [PropertyOrder(199)]
        public DbOpsReservePowerSupplyType DeviceType
        {
            get { return _deviceType; }
            set
            {
                _deviceType = value;
                OnCategoryChanged();
            }
        }

        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = @"Номинальный выходной ток, А", Category = "2. Технические данные")]
        public double RatedOutputCurrent { get; set; }

        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = @"Емкость батарей, А*ч", Category = "2. Технические данные")]
        public double BatteryCapacity { get; set; }

        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = @"Выходное напряжение, В", Category = "2. Технические данные")]
        public double OutputVoltage { get; set; }

        /// <summary>
        /// An unchecked cast in both directions; going through the DeviceType setter means the
        /// category notification still fires.
        /// </summary>
        public int DeviceTypeDbEnum
        {
            get { return (int)DeviceType; }
            set { DeviceType = (DbOpsReservePowerSupplyType)value; }
        }

        public System.Collections.Generic.List<DbOpsLink> DbSlotSockets
        {
            get
            {
                return new System.Collections.Generic.List<DbOpsLink>();
            }
        }

        public override System.Type ObjectType()
        {
            return typeof(OpsReservePowerSupply);
        }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        public static IDbObject EmptyObjRef
        {
            get { return _dbEmptyRef; }
        }

        public override System.Enum Image
        {
            get { return OpsImages.Rip; }
        }

        /// <summary>
        /// If DeviceType has no string value, the base category is used unchanged. Otherwise the
        /// two are joined with a backslash when the base is non-empty: a value "A" with base "B"
        /// gives "A\B", and with an empty base it gives just "A".
        /// </summary>
        public override string Category
        {
            get
            {
                var category = EnumManager.GetStringValue(DeviceType);
                if (string.IsNullOrEmpty(category))
                {
                    return base.Category;
                }
                if (!string.IsNullOrEmpty(base.Category))
                {
                    category = string.Format("{0}\\{1}", category, base.Category);
                }
                return category;
            }
        }
    }
}
