/*
 * Describes the stored form of a network device that maps to the OpsController type. It keeps its
 * loop links, a controller type with an optional user-defined type string, supply voltage ranges,
 * a loop-supply flag and current values. Attributes on each property control how it is stored and
 * shown in the property grid, and filters hide fields that do not apply to the selected type or
 * supply mode. DbCategory joins a label derived from the controller type to the base category, so
 * changes to the type fields go through the category-change helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;

namespace Galmeria.OPS.DbObjects {
    //
    // Сетевое устройство
    //
    [ItemSerializable, DataType(Name = "OpsController", Text = "Сетевые устройства", Category = "Устройства\\Общие"),
     DbConverter(typeof(DbDrcConverter))]
    public class DbOpsController : DbOpsDevice, IDbControlDevice {

        //
        // Образец (заглушка)
        private static IDbObject _dbEmptyRef;


        //
        // Переопределение стандартных свойств
        //
        public override Type ObjectType() { return typeof(OpsController); }
        /// <summary>
        /// The reference goes into a static field, so the object passed most recently is shared by
        /// every DbOpsController instance.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject) {
            _dbEmptyRef = emptyObject;
        }
        /// <summary>
        /// Stays null until SetEmptyObject has been called on some instance.
        /// </summary>
        public static IDbObject EmptyObjRef { get { return _dbEmptyRef; } }

        //
        // Отдельные шлейфы
        //
        [DataFieldList(Name = "DbSlotSockets", RelationType = typeof(DbOpsLink),
              Text = "Шлейфы", Category = "2. Технические данные",
               Visible = false)]
        public List<DbOpsLink> DbSlotSockets {
            get { return _dbSlotSockets; }
            // The setter keeps the given list reference as it is, replacing the default empty
            // list; assigning null leaves the property null.
            set { _dbSlotSockets = value; }
        } List<DbOpsLink> _dbSlotSockets = new List<DbOpsLink>();


        // Тип сетевого устройства
        [Reflection.PropertyAttribute(Text = "Тип сетевого уст-ва", ReadOnly = true, Category = "1. Характеристики")]
        [DataFieldPrimitive(Text = "Тип сетевого уст-ва", Category = "2. Технические данные", DefaultValue = OpsControllerTypeEnum.TRAIN_OF_ALARM)]
        [PropertyOrder(200)]
        public OpsControllerTypeEnum DbControllerType {
            get { return _dbControllerType; }
            // DbCategory is built from this value, so the setter uses SetCategoryChangedValue
            // instead of assigning the field directly.
            set { SetCategoryChangedValue(ref _dbControllerType, value); }
        } OpsControllerTypeEnum _dbControllerType;

        /// <summary>
        /// Integer view of DbControllerType, presumably for storage; the setter casts without a
        /// range check, so an int not defined in the enum is kept and matches no case in
        /// DbCategory.
        /// </summary>
        public int DbControllerTypeDbEnum {
            get { return (int)DbControllerType; }
            set { DbControllerType = (OpsControllerTypeEnum)value; }
        }

        // Пользовательский тип сетевого устройства
        [Reflection.PropertyAttribute(Text = "Тип пользовательского уст-ва", ReadOnly = true, Category = "1. Характеристики")]
        [PropertyOrder(201)]
        [DynamicPropertyFilter("DbControllerType", "7")]
        [DataFieldPrimitive(Text = "Тип пользовательского уст-ва", Category = "2. Технические данные")]
        public string DbOtherControllerType {
            get { return _dbOtherControllerType; }
            // Also uses the category-change helper, because for the OTHER type this string becomes
            // the category label.
            set { SetCategoryChangedValue(ref _dbOtherControllerType, value); }
        } string _dbOtherControllerType = "";

        //
        // Диапазон напряжений питания верхний, В
        //
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = "Диапазон напряжений, верхний, В", Category = "3. Электротехнические данные", DefaultValue = 30)]
        public double VoltageRangeUpper { get; set; }

        //
        // Диапазон напряжений питания нижний, В
        //
        [PropertyOrder(301)]
        [DataFieldPrimitive(Text = "Диапазон напряжений, нижний, В", Category = "3. Электротехнические данные", DefaultValue = 9)]
        public double VoltageRangeLower { get; set; }

        //
        // Диапазон напряжений питания выше 200В, верхний, В
        //
        [PropertyOrder(302)]
        [DynamicPropertyFilter("TrainSupply", "False")]
        [DataFieldPrimitive(Text = "Диапазон напряжений от ~220, верхний, В", Category = "3. Электротехнические данные", DefaultValue = 240)]
        public double Voltage200RangeUpper { get; set; }

        //
        // Диапазон напряжений питания выше 200В, нижний, В 
        //
        [PropertyOrder(303)]
        [DynamicPropertyFilter("TrainSupply", "False")]
        [DataFieldPrimitive(Text = "Диапазон напряжений от ~220, нижний, В", Category = "3. Электротехнические данные", DefaultValue = 210)]
        public double Voltage220RangeLower { get; set; }

        //
        // Питание по шлейфу признак
        //
        [PropertyOrder(304)]
        [DataFieldPrimitive(Text = "Питание по шлейфу", Category = "3. Электротехнические данные", DefaultValue = true)]
        public bool TrainSupply {
            get { return _trainSupply;}
            // The setter is a plain assignment, while the two ~220 V range properties are shown
            // only when this flag is False.
            set{_trainSupply = value;}
        } bool _trainSupply = true;

        //
        // Ток питания дежурном режиме, мА
        //
        [DataFieldPrimitive(Text = "Ток питания в дежурном режиме, мА", Description = "Ток питания активных извещателей в дежурном режиме, мА", Category = "3. Электротехнические данные")]
        [PropertyOrder(305)]
        [DynamicPropertyFilter("DbControllerType", new string[] { "0", "1", "2", "3" })]
        public double SupplyDutyCurrentOfAnnunciator {
            get { return _supplyDutyCurrentOfAnnunciator; }
            set { _supplyDutyCurrentOfAnnunciator = value; }
        }
        /// <summary>
        /// Holds 0 until a value is set or loaded.
        /// </summary>
        private double _supplyDutyCurrentOfAnnunciator = 0;

        //
        // Ток потребления в режиме пожар, мА
        //
        [PropertyOrder(306)]
        [DynamicPropertyFilter("DbControllerType", "0")]
        [DataFieldPrimitive(Text = "Ток потребления в режиме «Пожар», мА", Category = "3. Электротехнические данные")]
        public double FireCurrent {
            get { return _fireCurrent; }
            set { _fireCurrent = value; }
        }
        /// <summary>
        /// Holds 0 until a value is set or loaded.
        /// </summary>
        private double _fireCurrent = 0;

        // Категория устройства
        //
        public override string DbCategory {
            // Produces "<type label>\<base category>". For example, ACCESS_CONTROL with a base
            // category B gives "СКУД\B".
            get {
                // Starts empty, so a type with no matching case gives just "\" followed by the
                // base category.
                string retStr = string.Empty;
                switch (DbControllerType) {
                    case OpsControllerTypeEnum.TRAIN_OF_ALARM:
                        retStr += "Контроллеры шлейфа сигнализации";
                        break;
                    case OpsControllerTypeEnum.TRAIN_OF_ADDRESS_ANALOGOUS:
                        retStr += "Контроллеры адресно-аналогового шлейфа";
                        break;
                    case OpsControllerTypeEnum.ACCESS_CONTROL:
                        retStr += "СКУД";
                        break;
                    case OpsControllerTypeEnum.EXUCUTIVE_DEVICE:
                        retStr += "Контроллеры исполнительных устройств";
                        break;
                    case OpsControllerTypeEnum.DASHBOARD:
                        retStr += "Пульты управления";
                        break;
                    case OpsControllerTypeEnum.INDICATOR_PANEL:
                        retStr += "Индикаторные панели";
                        break;
                    case OpsControllerTypeEnum.TRANSDUCER_INTERFACES:
                        retStr += "Преобразователи интерфейсов";
                        break;
                    case OpsControllerTypeEnum.ADDRESS_REAMER:
                        retStr += "Адресные расширители";
                        break;
                    case OpsControllerTypeEnum.ENCRYPTION_DEVICE:
                        retStr += "Шифроустройства";
                        break;
                    case OpsControllerTypeEnum.DECRYPTION_DEVICE:
                        retStr += "Дешифраторы";
                        break;
                    case OpsControllerTypeEnum.SOUND_AMPLIFIER:
                        retStr += "Усилители звука";
                        break;
                    case OpsControllerTypeEnum.OTHER:
                        // Uses the user-entered type when it is non-empty; a null or empty string
                        // falls back to the generic label.
                        retStr += !string.IsNullOrEmpty(DbOtherControllerType)
                                      ? DbOtherControllerType
                                      : "Польз. тип";
                        break;
                }
                // The verbatim string is a single backslash, which separates the type label from
                // the base category as a path segment.
                return retStr + @"\" + base.DbCategory;
            }
        }

        // Графическое представление
        public override System.Enum Image {
            // Returns the same image whatever the controller type is.
            get { return OpsImages.Ppk; }
        }
    }
}
