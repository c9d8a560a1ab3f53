/*
 * Describes an external vertical corner section of a mounting system, with two strings for the
 * corner series and the cover series. Both are stored as primitive database fields and edited
 * through value-list converters. Each series has three companions: a property naming a database
 * entity type, a property returning the field name "Series", and a filter method. The filters
 * accept only entities of the external vertical bend kind. Both series are shown only when the
 * part's IsEnabled and IsUse properties are true.
 */
using System;
using System.Xml.Serialization;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;
using Galmeria.Studio.Reflection;

namespace Galmeria.SCS
{
    [ItemSerializable]
    public class DbGcMsVerticalOuterBend : DbGcMsPart
    {
        public DbGcMsVerticalOuterBend()
        {
            // The constructor sets the fixed display name, so every new instance shows the same
            // text.
            Text = "Секция угловая вертикальная внешняя";
        }

        #region Серия угла

        /// <summary>
        ///   Серия угла
        /// </summary>
        [PropertyOrder(500)]
        [Property(Category = "Секция угловая", Text = "Серия угла", TypeConverter = typeof(DbValueListConverter<string>), HasResetMenuItem = true)]
        [DynamicPropertyFilter("IsEnabled", "True", "Да")]
        [DynamicPropertyFilter("IsUse", "True", "Да")]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        public string BendOuterSeria { set; get; }

        public Type BendOuterSeriaTable
        {
            get { return typeof (DbScsGcFitting); }
        }

        public string BendOuterSeriaField
        {
            get { return "Series"; }
        }

        /// <summary>
        ///   Фильтр выбора серии угла
        /// </summary>
        /// <param name="gutterFitting"> Сущность соединительного элемента </param>
        /// <returns> Результат </returns>
        public bool BendOuterSeriaFilter(DbScsGcFitting gutterFitting)
        {
            // Only the fitting kind is checked. Fittings of any vertical bend angle pass, so long
            // as they are external vertical bends.
            if (gutterFitting.FittingType != ScsGutterFittingTypeEnum.VERTICAL_BEND_OUTER)
                return false;
            return true;
        }

        #endregion

        #region Серия крышки

        /// <summary>
        ///   Серия крышки
        /// </summary>
        [PropertyOrder(501)]
        [Property(Category = "Секция угловая", Text = "Секция крышки", TypeConverter = typeof(DbValueListConverter<string>), HasResetMenuItem = true)]
        [DynamicPropertyFilter("IsEnabled", "True", "Да")]
        [DynamicPropertyFilter("IsUse", "True", "Да")]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        public string BendOuterCoverSeria { set; get; }

        public Type BendOuterCoverSeriaTable
        {
            get { return typeof (DbScsGcCoverUnit); }
        }

        public string BendOuterCoverSeriaField
        {
            get { return "Series"; }
        }

        /// <summary>
        ///   Фильтр выбора серии крышки
        /// </summary>
        /// <param name="gutterCoverCanal"> Сущность крышки </param>
        /// <returns> Результат </returns>
        public bool BendOuterCoverSeriaFilter(DbScsGcCoverUnit gutterCoverCanal)
        {
            // A cover passes only when its cover type is the external vertical bend type. No other
            // property of the cover is checked.
            if (gutterCoverCanal.CoverType != ScsGcCoverType.VERTICAL_BEND_OUTER)
                return false;
            return true;
        }

        #endregion
    }
}
