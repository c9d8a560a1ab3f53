/*
 * Describes a point fire detector as a catalogue data object in which the detector kind drives
 * several other values. Writes to FirePointSensorType or DbOtherName go through
 * SetCategoryChangedValue. DbCategory builds the category path from that kind, and Image picks an
 * icon from it. The AddressType and UsedAddressCount accessors apply rules that depend on the
 * kind. The ...DbEnum properties expose the two enums as integers and route writes through the
 * typed setters, so those rules still apply. The empty-object reference is static and so shared by
 * every instance of the class.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Studio.Reflection;
using Point3d = Galmeria.Acad.Point3d;

namespace Galmeria.OPS.DbObjects
{
    [DataType(Name = "OpsFirePointSensor", Text = "Извещатели точечные", Category = "Устройства\\Пожарная сигнализация")]

    [ItemSerializable()]
    [DbConverter(typeof(DbOpsAnnunciatorConverter))]
    public class DbOpsFirePointSensor : DbOpsFireSensor, IMultipleAddressDevice
    {
        private OpsFirePointSensorTypeEnum _firePointSensorType = OpsFirePointSensorTypeEnum.Thermal;
        /// <summary>
        /// Read only when the kind is Other, in DbCategory; an empty value makes DbCategory use the
        /// generic user-type label instead.
        /// </summary>
        private string _dbOtherName = "";

        /// <summary>
        /// Stored count that UsedAddressCount reports only for alarm buttons. It is kept while the
        /// kind is something else, so switching back to AlarmButton brings the stored count back.
        /// </summary>
        private int _usedAddressCount = 1;
        private bool _trainSupply = true;

        public override Type ObjectType()
        {
            return typeof(OpsFirePointSensor);
        }

        /// <summary>
        /// Static, so SetEmptyObject on any instance replaces the reference for all of them;
        /// EmptyObjRef returns null until it is first set.
        /// </summary>
        static IDbObject _dbEmptyRef;

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        public static IDbObject EmptyObjRef
        {
            get { return _dbEmptyRef; }
        }

        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = "Тип извещателя:", Category = "2. Технические данные",
            DefaultValue = OpsFirePointSensorTypeEnum.Thermal,
            AllowFilter = true)]
        public OpsFirePointSensorTypeEnum FirePointSensorType
        {
            get { return _firePointSensorType; }
            // DbCategory and Image are both derived from this value; like DbOtherName, the write
            // goes through SetCategoryChangedValue rather than a plain assignment.
            set { SetCategoryChangedValue(ref _firePointSensorType, value); }
        }

        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = "Тип извещателя:", Category = "2. Технические данные")]
        [DynamicPropertyFilter("FirePointSensorType", "6")]
        public string DbOtherName
        {
            get { return _dbOtherName; }
            set { SetCategoryChangedValue(ref _dbOtherName, value); }
        }

        /// <summary>
        /// Integer view of FirePointSensorType. The setter casts without a range check, so an int
        /// outside the enum is stored as it is and matches no case in DbCategory's switch, giving
        /// an empty kind segment.
        /// </summary>
        public int FirePointSensorTypeDbEnum
        {
            get { return (int)FirePointSensorType; }
            set { FirePointSensorType = (OpsFirePointSensorTypeEnum)value; }
        }

        [PropertyOrder(208)]
        [DataFieldPrimitive(Text = "Адресность", Category = "2. Технические данные", DefaultValue = OpsAddressAnnunciatorTypeEnum.NOT_ADDRESS)]
        public override OpsAddressAnnunciatorTypeEnum AddressType
        {
            get
            {
                return base.AddressType;
            }
            set
            {
                // An alarm button is never stored as analogue addressed: ADDRESS_ANALOGOUS becomes
                // ADDRESS. The check reads the kind at the moment of the write, so order matters:
                // setting AddressType before FirePointSensorType becomes AlarmButton keeps the
                // analogue value.
                if (FirePointSensorType == OpsFirePointSensorTypeEnum.AlarmButton && value == OpsAddressAnnunciatorTypeEnum.ADDRESS_ANALOGOUS)
                {
                    base.AddressType = OpsAddressAnnunciatorTypeEnum.ADDRESS;
                }
                else
                {
                    base.AddressType = value;
                }
            }
        }

        /// <summary>
        /// Integer view of AddressType; writes go through the override above, so the alarm-button
        /// downgrade still applies to values loaded this way.
        /// </summary>
        public int AddressTypeDbEnum
        {
            get { return (int)AddressType; }
            set { AddressType = (OpsAddressAnnunciatorTypeEnum)value; }
        }


        [PropertyOrder(209)]
        [DataFieldPrimitive(Text = "Количество адресов", Name = "UsedAddressCount", Category = "2. Технические данные", DefaultValue = 1)]
        [DynamicPropertyFilter("FirePointSensorType", "4")]
        public override int UsedAddressCount
        {
            get
            {
                // Every kind except AlarmButton reports one address whatever is stored. For
                // example, a smoke detector with a stored 4 reports 1.
                if (FirePointSensorType == OpsFirePointSensorTypeEnum.AlarmButton)
                    return _usedAddressCount;
                return 1;
            }
            set
            {
                // Negative input becomes 1, while 0 is accepted and stored as it is.
                if (value < 0)
                    _usedAddressCount = 1;
                else 
                    _usedAddressCount = value;
            }
        }

        [PropertyOrder(209)]
        [DataFieldPrimitive(Text = "Установка одного извещателя в помещение", Category = "2. Технические данные", DefaultValue = false)]
        public bool IsCertificate
        {
            get;
            set;
        }

        [PropertyOrder(299)]
        [DataFieldPrimitive(Text = "Ток потребления в режиме «Пожар», мА", Category = "3. Электротехнические данные")]
        public double FireCurrent
        {
            get;
            set;
        }

        [DataFieldPrimitive(Text = "Диапазон напряжений, верхний, В", Category = "3. Электротехнические данные", DefaultValue = 30)]
        [PropertyOrder(300)]
        public double VoltageRangeUpper
        {
            get;
            set;
        }

        [PropertyOrder(301)]
        [DataFieldPrimitive(Text = "Диапазон напряжений, нижний, В", Category = "3. Электротехнические данные", DefaultValue = 9)]
        public double VoltageRangeLower
        {
            get;
            set;
        }

        [PropertyOrder(305)]
        [DataFieldPrimitive(Text = "Питание по шлейфу", Category = "3. Электротехнические данные", DefaultValue = true)]
        public bool TrainSupply
        {
            get { return _trainSupply; }
            set { _trainSupply = value; }
        }

        public override string DbCategory
        {
            get
            {
                // Result has the form "<kind segment>\<base category>". For example, Smoke with a
                // base category X gives "Дымовые\X". A kind matched by no case leaves the segment
                // empty, so the path then starts with the backslash.
                string DopCategoryName = string.Empty;
                switch (FirePointSensorType)
                {
                    case OpsFirePointSensorTypeEnum.Thermal:
                        DopCategoryName += "Тепловые";
                        break;
                    case OpsFirePointSensorTypeEnum.Smoke:
                        DopCategoryName += "Дымовые";
                        break;
                    case OpsFirePointSensorTypeEnum.Flame:
                        DopCategoryName += "Пламени";
                        break;
                    case OpsFirePointSensorTypeEnum.AlarmButton:
                        DopCategoryName += "Ручные";
                        break;
                    case OpsFirePointSensorTypeEnum.Gas:
                        DopCategoryName += "Газовые";
                        break;
                    case OpsFirePointSensorTypeEnum.Other:
                        // Other uses the user-entered DbOtherName when it is non-empty, otherwise
                        // the generic user-type label.
                        if (String.IsNullOrEmpty(DbOtherName))
                            DopCategoryName += "Пользов. тип";
                        else
                            DopCategoryName += DbOtherName;
                        break;
                }
                return DopCategoryName + @"\" + base.DbCategory;
            }
        }

        /// <summary>
        /// Картинка для этого типа устройства
        /// </summary>
        public override Enum Image
        {
            get
            {
                // Starts from the thermal icon, so Gas and any kind without a case keep
                // FirePointSensor; Other is also mapped to it explicitly.
                OpsImages image = OpsImages.FirePointSensor;
                switch (this.FirePointSensorType)
                {
                    case OpsFirePointSensorTypeEnum.Thermal:
                        image = OpsImages.FirePointSensor;
                        break;
                    case OpsFirePointSensorTypeEnum.Smoke:
                        image = OpsImages.FirePointSensorSmoke;
                        break;
                    case OpsFirePointSensorTypeEnum.Flame:
                        image = OpsImages.FirePointSensorFlame;
                        break;
                    case OpsFirePointSensorTypeEnum.AlarmButton:
                        image = OpsImages.FirePointSensorAlarm;
                        break;
                    case OpsFirePointSensorTypeEnum.Other:
                        image = OpsImages.FirePointSensor;
                        break;
                }
                return image;
            }
        }
    }
}
