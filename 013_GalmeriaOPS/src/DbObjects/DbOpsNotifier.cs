/*
 * Stores an alarm notifier as a database object, with setters that check, clamp or ignore
 * technical values, and with read-only properties that derive a category string and a sound level
 * from the stored fields. Each integer *DbEnum property exposes an enum property as an int and
 * writes back through it. Assigning DeviceType outside database serialization also sets
 * NotifierSystemType. The static empty reference is shared by every instance: SetEmptyObject
 * writes it and EmptyObjRef reads it. A converter runs over stored notifiers, moves a legacy
 * system type into a device type reference, clears the legacy value and saves each changed object.
 */
using Galmeria.CAE;
using Galmeria.Controls.UI;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Utils;
using System;

namespace Galmeria.OPS.DbObjects
{
    /// <summary>
    /// Объект базы данных "Оповещатель".
    /// </summary>
    [DbConverter(typeof(DbOpsNotifierConverter))]
    [DataType(
    Name = "OpsNotifier",
    Text = "Оповещатели",
    Category = "Устройства\\Оповещение")]
    [ItemSerializable]
    public class DbOpsNotifier : DbOpsDevice, IDeviceType, IMultipleAddressDevice
    {
        #region Fields

        /// <summary>
        /// Static, so one value serves all instances; it stays null until SetEmptyObject is called
        /// on any instance, and a later call replaces it for all of them.
        /// </summary>
        private static IDbObject _dbEmptyRef;

        private DbOpsDeviceType _deviceType;
        private OpsNotifierTypeEnum _notifierType = OpsNotifierTypeEnum.Sound;
        /// <summary>
        /// No initializer, so a new instance starts at the enum's zero value until DeviceType or
        /// NotifierSystemType assigns one.
        /// </summary>
        private OpsNotifierSystemTypeEnum _notifierSystemType;
        private string _dbOtherName = "";
        /// <summary>
        /// The starting value of 1 matches the attribute default; the UsedAddressCount setter turns
        /// negative input back into 1.
        /// </summary>
        private int _usedAddressCount = 1;
        private OpsNotifierMountType _mountType = OpsNotifierMountType.CEILING;
        /// <summary>
        /// Starts at 90, which lies inside the 1..360 range that the ConeAngle setter accepts.
        /// </summary>
        private double _coneAngle = 90;
        private double _power;
        private double _minPower;
        private double _soundLevel;
        private double _maxSoundLevel;
        private bool _trainSupply = true;

        #endregion

        #region IDataObject Members

        /// <summary>
        /// Возвращает тип отображаемого объекта.
        /// </summary>
        public override Type ObjectType()
        {
            return typeof(OpsNotifier);
        }

        /// <summary>
        /// Устанавливаем пустой объект.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // Writes the static field, so the value becomes visible through EmptyObjRef for every
            // instance, not only this one.
            _dbEmptyRef = emptyObject;
        }
        /// <summary>
        /// Пустая ссылка.
        /// </summary>
        public static IDbObject EmptyObjRef
        {
            get { return _dbEmptyRef; }
        }
        #endregion

        /// <summary>
        /// Тип устройства.
        /// </summary>

        [PropertyOrder(199)]
        [DataFieldParent(Name = "TrainType", Text = "Тип устройства", Category = "2. Технические данные")]
        public virtual DbOpsDeviceType DeviceType
        {
            get { return _deviceType; }
            set
            {
                _deviceType = value;
                // While the object is being loaded or saved, only the reference is stored, so the
                // NotifierSystemType value that was read from the database is not overwritten by a
                // derived one.
                if (IsDbSerialization) return;
                // Assigning null clears the device type but keeps whatever NotifierSystemType
                // already holds.
                if (_deviceType == null) return;

                // Only FIRE and SECURITY device types are mapped; any other system type leaves
                // NotifierSystemType unchanged.
                if (_deviceType.SystemType == OpsSystemType.FIRE)
                    NotifierSystemType = OpsNotifierSystemTypeEnum.FIRE;
                else if (_deviceType.SystemType == OpsSystemType.SECURITY)
                    NotifierSystemType = OpsNotifierSystemTypeEnum.SECURITY;
            }
        }


        /// <summary>
        /// Тип оповещателя.
        /// </summary>
        [DataFieldPrimitive(
         Text = "Тип оповещателя", Category = "2. Технические данные",
         DefaultValue = OpsNotifierTypeEnum.Sound, AllowFilter = true)]
        [PropertyOrder(201)]
        public OpsNotifierTypeEnum NotifierType
        {
            get { return _notifierType; }
            // DbOtherName uses the same helper, and both values feed into DbCategory.
            set { SetCategoryChangedValue(ref _notifierType, value); }
        }

        /// <summary>
        /// Integer view of NotifierType. The cast in the setter is not range-checked, so an int
        /// that matches no enum member is stored, and IsSoundNotifier and DbCategory then throw
        /// when they read it.
        /// </summary>
        public int NotifierTypeDbEnum
        {
            get { return (int)NotifierType; }
            set { NotifierType = (OpsNotifierTypeEnum)value; }
        }

        /// <summary>
        /// Unlike NotifierType, the setter stores the value directly without going through
        /// SetCategoryChangedValue; the DeviceType setter also writes through this property.
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = "Тип системы", Category = "2. Технические данные",
         DefaultValue = OpsNotifierSystemTypeEnum.FIRE)]
        public OpsNotifierSystemTypeEnum NotifierSystemType
        {
            get { return _notifierSystemType; }
            set { _notifierSystemType = value; }
        }

        public int NotifierSystemTypeDbEnum
        {
            get { return (int)NotifierSystemType; }
            set { NotifierSystemType = (OpsNotifierSystemTypeEnum)value; }
        }


        /// <summary>
        /// Тип оповещателя (другой).
        /// </summary>
        [DataFieldPrimitive(Text = "Тип оповещателя", Category = "2. Технические данные")]
        [DynamicPropertyFilter("NotifierType", "3")]
        [PropertyOrder(203)]
        public string DbOtherName
        {
            get { return _dbOtherName; }
            set { SetCategoryChangedValue(ref _dbOtherName, value); }
        }

        /// <summary>
        /// Является ли оповещатели звуковой.
        /// </summary>
        public bool IsSoundNotifier
        {
            get
            {
                // Sound, Voice and Combined count as sound notifiers; Light, Other and Pointer do
                // not. Any other value, such as one cast in through NotifierTypeDbEnum, throws
                // ArgumentOutOfRangeException.
                switch (NotifierType)
                {
                    case OpsNotifierTypeEnum.Sound:
                    case OpsNotifierTypeEnum.Voice:
                    case OpsNotifierTypeEnum.Combined:
                        return true;
                    case OpsNotifierTypeEnum.Light:
                    case OpsNotifierTypeEnum.Other:
                    case OpsNotifierTypeEnum.Pointer:
                        return false;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Количество используемых системой адресов.
        /// </summary>
        [DataFieldPrimitive(
         Text = "Количество адресов", Name = "UsedAddressCount", Category = "2. Технические данные", DefaultValue = 1)]
        [PropertyOrder(205)]
        [DynamicPropertyFilter("AddressType", "2")]
        public int UsedAddressCount
        {
            get { return _usedAddressCount; }
            set
            {
                // Only negative input is replaced: -5 stores 1, while 0 is accepted and stored as
                // 0.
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

        /// <summary>
        /// Исполнение.
        /// </summary>
        [DataFieldPrimitive(
         Text = "Исполнение", Category = "2. Технические данные",
            DefaultValue = OpsNotifierMountType.CEILING)]
        [PropertyOrder(200)]
        public OpsNotifierMountType MountType
        {
            get { return _mountType; }
            set { _mountType = value; }
        }

        public int MountTypeDbEnum
        {
            get { return (int)MountType; }
            set { MountType = (OpsNotifierMountType)value; }
        }

        [PropertyOrder(208)]
        [DynamicPropertyFilter("NotifierType", new[] { "2", "4", "5" })]
        [DataFieldPrimitive(Text = "Угол направленности", Category = "2. Технические данные", DefaultValue = 90)]
        public double ConeAngle
        {
            get { return _coneAngle; }
            set
            {
                // Out-of-range input is silently ignored and the previous value is kept; for
                // example 0 or 400 leaves the default 90 in place, while the bounds 1 and 360
                // themselves are accepted.
                if ((value > 360) || (value < 1))
                    return;
                _coneAngle = value;
            }
        }

        /// <summary>
        /// Номинальная мощность.
        /// </summary>
        [DataFieldPrimitive(Text = "Номинальная мощность, Вт", Category = "3. Электротехнические данные",
         DefaultValue = 0)]
        [PropertyOrder(290)]
        [DynamicPropertyFilter("NotifierType", new[] { "4" })]
        public double Power
        {
            get { return _power; }
            set
            {
                // Negative input is dropped without an error and the previous value is kept;
                // MinPower, SoundLevel and MaxSoundLevel follow the same rule.
                if (value >= 0)
                    _power = value;
            }
        }

        /// <summary>
        /// Минимальная мощность.
        /// </summary>
        [DynamicPropertyFilter("NotifierType", new[] { "4" })]
        [PropertyOrder(291)]
        [DataFieldPrimitive(Text = "Минимальная мощность, Вт", Category = "3. Электротехнические данные",
         DefaultValue = 0)]
        public double MinPower
        {
            get { return _minPower; }
            set
            {
                if (value >= 0)
                {
                    _minPower = value;
                }
            }
        }

        /// <summary>
        /// Чувствительность оповещателя.
        /// </summary>
        [PropertyOrder(292)]
        [DataFieldPrimitive(Text = "Чувствительность оповещателя, SPL(1 Вт/м), дБ", Category = "3. Электротехнические данные", DefaultValue = 0)]
        [DynamicPropertyFilter("NotifierType", new[] { "4" })]
        public double SoundLevel
        {
            get { return _soundLevel; }
            set
            {
                if (value >= 0)
                    _soundLevel = value;
            }
        }

        /// <summary>
        /// Громкость оповещателя.
        /// </summary>
        [PropertyOrder(292)]
        [DynamicPropertyFilter("NotifierType", new[] { "2", "5" })]
        [DataFieldPrimitive(Text = "Громкость оповещателя, SPL(max), дБ", Category = "3. Электротехнические данные", DefaultValue = 0)]
        public double MaxSoundLevel
        {
            get { return _maxSoundLevel; }
            set
            {
                if (value >= 0)
                    _maxSoundLevel = value;
            }
        }

        /// <summary>
        /// Громкость оповещателя.(Для спецификации)
        /// </summary>
        [SpecField(Text = "Громкость оповещателя, SPL(max), дБ")]
        public double NoiseLevel
        {
            get
            {
                // Only Voice notifiers compute their level; every other type, Combined included,
                // reports MaxSoundLevel.
                if (NotifierType == OpsNotifierTypeEnum.Voice)
                {
                    // Returns early because Math.Log10 of 0 is negative infinity and of a negative
                    // number is NaN.
                    if (Power <= 0)
                        return 0;
                    // Adds the power gain to the 1 W sensitivity. With SoundLevel 90 and Power 10
                    // the result is 90 + 10·1 = 100; with Power 0.5 it is 90 − 3.0103 = 86.9897,
                    // which rounds to 86.99.
                    var level = SoundLevel + 10 * Math.Log10(Power);
                    // Power below 1 W gives a negative logarithm; when that pulls the total under
                    // zero, for example with SoundLevel 0, the result is clamped to 0.
                    if (level < 0)
                        return 0;
                    return Math.Round(level, 2);
                }

                // The stored maximum is rounded to two decimals so that both branches return
                // values in the same form.
                return Math.Round(MaxSoundLevel, 2);

            }
        }

        /// <summary>
        /// Верхняя граница диапазона напряжений.
        /// </summary>
        [DataFieldPrimitive(Text = "Диапазон напряжений, верхний, В", Category = "3. Электротехнические данные",
            DefaultValue = 30)]
        [PropertyOrder(300)]
        public double VoltageRangeUpper { get; set; }

        /// <summary>
        /// Нижняя граница диапазона напряжений.
        /// </summary>
        [PropertyOrder(301)]
        [DataFieldPrimitive(Text = "Диапазон напряжений, нижний, В", Category = "3. Электротехнические данные",
                DefaultValue = 9)]
        public double VoltageRangeLower { get; set; }

        /// <summary>
        /// Верхняя граница диапазона напряжений для сетевых напряжений.
        /// </summary>
        [PropertyOrder(302)]
        [DataFieldPrimitive(Text = "Диапазон напряжений от ~220, верхний, В", Category = "3. Электротехнические данные",
                DefaultValue = 240)]
        [DynamicPropertyFilter("TrainSupply", "False")]
        public double Voltage200RangeUpper { get; set; }

        /// <summary>
        /// Нижняя граница диапазона напряжений для сетевых напряжений.
        /// </summary>
        [DataFieldPrimitive(Text = "Диапазон напряжений от ~220, нижний, В", Category = "3. Электротехнические данные",
                DefaultValue = 210)]
        [PropertyOrder(303)]
        [DynamicPropertyFilter("TrainSupply", "False")]
        public double Voltage220RangeLower { get; set; }

        /// <summary>
        /// Питание по шлейфу.
        /// </summary>
        [PropertyOrder(304)]
        [DataFieldPrimitive(Text = "Питание по шлейфу", Category = "3. Электротехнические данные",
                DefaultValue = true)]
        public bool TrainSupply
        {
            get { return _trainSupply; }
            set { _trainSupply = value; }
        }


        #region IDbObject Members

        /// <summary>
        /// Сопутствующая информация
        /// </summary>
        public override string DbCategory
        {
            get
            {
                // Builds a prefix from the notifier type, then appends a backslash and the base
                // category; for Light the result is "Световой\" followed by base.DbCategory.
                string res = string.Empty;

                switch (NotifierType)
                {
                    case OpsNotifierTypeEnum.Light:
                        {
                            res += "Световой";
                            break;
                        }
                    case OpsNotifierTypeEnum.Sound:
                        {
                            res += "Звуковой";
                            break;
                        }
                    case OpsNotifierTypeEnum.Voice:
                        {
                            res += "Речевой";
                            break;
                        }
                    case OpsNotifierTypeEnum.Combined:
                        {
                            res += "Комбинированный";
                            break;
                        }
                    case OpsNotifierTypeEnum.Pointer:
                        {
                            res += "Указатель";
                            break;
                        }
                    case OpsNotifierTypeEnum.Other:
                        {
                            // A null or empty user-defined name falls back to the fixed "Пользов.
                            // тип" label, so the prefix is never empty for Other.
                            if (string.IsNullOrEmpty(DbOtherName))
                            {
                                res += "Пользов. тип";
                            }
                            else
                            {
                                res += DbOtherName;
                            }
                            break;
                        }
                    default:
                        // Reached only for values outside the six named members, which can be
                        // stored through NotifierTypeDbEnum.
                        throw new Exception("Unknown notifier type");
                }

                // The verbatim string is a single backslash, which joins the type prefix and the
                // base category into one path.
                res += @"\" + base.DbCategory;

                return res;
            }
        }

        /// <summary>
        /// Индекс иконки объекта.
        /// </summary>
        public override Enum Image
        {
            get { return OpsImages.Notifier; }
        }

        #endregion IDbObject Members
    }

    /// <summary>
    /// Класс обновления информации в базе данных.
    /// </summary>
    public class DbOpsNotifierConverter : IDbConverter
    {
        #region IDbConverter Members

        /// <summary>
        /// Конвертирует.
        /// </summary>
        public void Convert(IDataTypedSource dataTypedSource)
        {
            // Visits every object in the source and converts only those that hold a DbOpsNotifier;
            // all others are skipped by the null check below.
            foreach (IDataObject dataObject in dataTypedSource.DataObjects)
            {
                var notifier = dataObject.Object as DbOpsNotifier;
                if (notifier == null) continue;
#pragma warning disable 618
                // Objects whose legacy value is already NO are left untouched, so running the
                // converter again does not change objects it has already converted.
                if (notifier.SystemTypeOld != OpsSystemType.NO)
                {
                    // Looks up the device types that match the legacy system type in this object's
                    // data source.
                    var types = DbOpsDeviceType.GetTrainTypes(notifier.SystemTypeOld, dataTypedSource.DataSource);
                    // When no matching type exists, DeviceType stays as it was, but the legacy
                    // value is still cleared and the object is still saved.
                    if (types.Count > 0)
                    {
                        // Takes the first matching type. This assignment goes through the
                        // DeviceType setter, so unless IsDbSerialization is set,
                        // NotifierSystemType is also derived for FIRE and SECURITY types.
                        notifier.DeviceType = types[0];
                    }
                    // Reset before saving so that the stored object no longer qualifies for
                    // conversion.
                    notifier.SystemTypeOld = OpsSystemType.NO;
                    dataObject.SaveObject(notifier);
                }
#pragma warning restore 618
            }
        }

        /// <summary>
        /// Приоритет.
        /// </summary>
        public int PriorityLevel
        {
            // Always returns the constant 1.
            get { return 1; }
        }

        #endregion IDbConverter Members
    }
}
