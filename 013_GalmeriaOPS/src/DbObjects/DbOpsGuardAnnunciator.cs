/*
 * Describes the database record for a guard annunciator: its detector type, a user-defined type
 * name, addressing mode, controlled parameter and sender-to-receiver distance, each exposed as an
 * editable property through data attributes. The detector type drives both the category path and
 * the image enum. The category path puts a fixed Russian name for each type before the base
 * class's category. The integer mirrors of the type and addressing enums go through the typed
 * properties, so stored values follow the same rules.
 */
using System;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;

namespace Galmeria.OPS.DbObjects
{
    [DataType(Category="Устройства\\Охранная сигнализация", Text="Извещатель охранный", Name="OpsGuardAnnunciator")]
    [DbConverter(typeof(DbOpsAnnunciatorConverter))]
    [ItemSerializable]
    public class DbOpsGuardAnnunciator : DbOpsAnnunciator
    {
        public override Type ObjectType()
        {
            return null;
        }
        /// <summary>
        /// Static, so the empty reference given to SetEmptyObject is shared by every instance; the
        /// last call replaces it, and EmptyObjRef reads it back.
        /// </summary>
        private static IDbObject _dbEmptyRef;
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }
        public static IDbObject EmptyObjRef
        {
            get { return _dbEmptyRef; }
        }

        OpsGuardAnnunciatorEnum _annunciatorType = OpsGuardAnnunciatorEnum.Ohmic;

        [DataFieldPrimitive(Text = "Тип извещателя:", DefaultValue = OpsGuardAnnunciatorEnum.Ohmic, Category = "2. Технические данные", AllowFilter = true)]
        [PropertyOrder(201)]
        public OpsGuardAnnunciatorEnum AnnunciatorType
        {
            get { return this._annunciatorType; }
            // Assigned through SetCategoryChangedValue, as DbOtherName is; DbCategory and Image
            // both read this value.
            set { SetCategoryChangedValue(ref this._annunciatorType, value); }
        }

        /// <summary>
        /// Integer form of AnnunciatorType. The setter casts without a range check, so a number
        /// with no matching DbCategory case gives an empty category prefix.
        /// </summary>
        public int AnnunciatorTypeDbEnum
        {
            get { return (int)AnnunciatorType; }
            set { AnnunciatorType = (OpsGuardAnnunciatorEnum)value; }
        }

        string _dbOtherName = "";
        /// <summary>
        /// Shown only for the AnnunciatorType value named in DynamicPropertyFilter. DbCategory
        /// reads it only for the Other type and uses a generic user-type label when it is empty.
        /// </summary>
        [DynamicPropertyFilter("AnnunciatorType", "1")]
        [DataFieldPrimitive(Text = "Тип извещателя:", Category = "2. Технические данные")]
        [PropertyOrder(202)]
        public string DbOtherName
        {
            get { return this._dbOtherName; }
            set { SetCategoryChangedValue(ref this._dbOtherName, value); }
        }

        /// <summary>
        /// Joins the type's name, a backslash and the base category. Example: Magnet gives the
        /// magnetic-contact name, then a backslash, then the base category. A type with no case
        /// leaves the prefix empty, so the result starts with the backslash.
        /// </summary>
        public override string DbCategory
        {
            get
            {
                string category = string.Empty;

                switch (AnnunciatorType)
                {
                    case OpsGuardAnnunciatorEnum.Other:
                        if (string.IsNullOrEmpty(DbOtherName))
                            category += "Пользов. тип";
                        else
                            category += DbOtherName;
                        break;
                    case OpsGuardAnnunciatorEnum.Ohmic:
                        category += "Омические";
                        break;
                    case OpsGuardAnnunciatorEnum.Magnet:
                        category += "Магнитоконтактные";
                        break;
                    case OpsGuardAnnunciatorEnum.EndWay:
                        category += "Путевые конечные";
                        break;
                    case OpsGuardAnnunciatorEnum.Kick:
                        category += "Ударно-контактные";
                        break;
                    case OpsGuardAnnunciatorEnum.Piezoelectric:
                        category += "Пьезоэлектрические";
                        break;
                    case OpsGuardAnnunciatorEnum.Capacitive:
                        category += "Емкостные";
                        break;
                    case OpsGuardAnnunciatorEnum.Sound:
                        category += "Звуковые";
                        break;
                    case OpsGuardAnnunciatorEnum.Ultrasonic:
                        category += "Ультразвуковые";
                        break;
                    case OpsGuardAnnunciatorEnum.OptoelectronicActiveOneBlock:
                        category += "Оптико-электронные активные одноблочные";
                        break;
                    case OpsGuardAnnunciatorEnum.OptoelectronicActiveTwoBlock:
                        category += "Оптико-электронные активные двублочные";
                        break;
                    case OpsGuardAnnunciatorEnum.OptoelectronicPassiveVolumetric:
                        category += "Оптико-электронные пассивные объемные";
                        break;
                    case OpsGuardAnnunciatorEnum.OptoelectronicPassiveSuperficial:
                        category += "Оптико-электронные пассивные поверхностные";
                        break;
                    case OpsGuardAnnunciatorEnum.OptoelectronicPassiveLinear:
                        category += "Оптико-электронные пассивные линейные";
                        break;
                    case OpsGuardAnnunciatorEnum.Combined:
                        category += "Комбинированные";
                        break;
                    case OpsGuardAnnunciatorEnum.RadioOneBlock:
                        category += "Радиоволновые одноблочные";
                        break;
                    case OpsGuardAnnunciatorEnum.RadioTwoBlock:
                        category += "Радиоволновые двублочные";
                        break;
                    case OpsGuardAnnunciatorEnum.AlarmHand:
                        category += "Тревожной сигнализации (ручные)";
                        break;
                    case OpsGuardAnnunciatorEnum.AlarmFoot:
                        category += "Тревожной сигнализации (ножные)";
                        break;
                    case OpsGuardAnnunciatorEnum.Electrocontact:
                        category += "Электроконтактные";
                        break;
                }
                return category + "\\" + base.DbCategory;
            }
        }


        /// <summary>
        /// Integer mirror routed through the AddressType override, so a stored ADDRESS_ANALOGOUS
        /// value is reduced to ADDRESS as well.
        /// </summary>
        public int AddressTypeDbEnum
        {
            get { return (int)AddressType; }
            set { AddressType = (OpsAddressAnnunciatorTypeEnum)value; }
        }

        [DataFieldPrimitive(Text = "Адресность", DefaultValue = OpsAddressAnnunciatorTypeEnum.NOT_ADDRESS, Category = "2. Технические данные")]
        [PropertyOrder(208)]
        public override OpsAddressAnnunciatorTypeEnum AddressType
        {
            get
            {
                return base.AddressType;
            }
            // This type never keeps ADDRESS_ANALOGOUS: it is stored as ADDRESS, and every other
            // value passes through unchanged.
            set
            {
                if (value == OpsAddressAnnunciatorTypeEnum.ADDRESS_ANALOGOUS)
                    base.AddressType = OpsAddressAnnunciatorTypeEnum.ADDRESS;
                else
                    base.AddressType = value;
            }
        }

        /// <summary>
        /// Unlike AnnunciatorType and DbOtherName, this field and _dbDistanceSenderReceiver are
        /// assigned directly, without SetCategoryChangedValue.
        /// </summary>
        string _controlledVariable;

        [DataFieldPrimitive(Text = "Контролируемый параметр", Category = "2. Технические данные")]
        [PropertyOrder(211)]
        public string ControlledVariable
        {
            get
            {
                return this._controlledVariable;
            }
            set
            {
                this._controlledVariable = value;
            }
        }

        double _dbDistanceSenderReceiver;

        /// <summary>
        /// Shown only for the two AnnunciatorType values listed in DynamicPropertyFilter.
        /// </summary>
        [DataFieldPrimitive(Name = "DbDistanceSenderReceiver", Category = CAE.DbCategories.TechnicalData, Text = "Расстояние между излуч-м и приемником, м", Description = "Максимальное расстояние между излучателем и приемником")]
        [DynamicPropertyFilter("AnnunciatorType", new string[] { "11", "17" })]
        [PropertyOrder(215)]
        public double DbDistanceSenderReceiver
        {
            get
            {
                return this._dbDistanceSenderReceiver;
            }
            set
            {
                this._dbDistanceSenderReceiver = value;
            }
        }

        /// <summary>
        /// Returns AnnunciatorType itself as the image enum.
        /// </summary>
        public override Enum Image
        {
            get { return AnnunciatorType; }
        }
    }
}
