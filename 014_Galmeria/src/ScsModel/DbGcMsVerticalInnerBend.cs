using System;
using System.Xml.Serialization;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;
using Galmeria.Studio.Reflection;

namespace Galmeria.SCS
{
    /// <summary>
    /// Inner vertical corner section of a mount system of the old configuration (the counterpart of DbGcMsVerticalOuterBend).
    /// </summary>
    [ItemSerializable]
    public class DbGcMsVerticalInnerBend : DbGcMsPart
    {
        /// <summary>
        /// Text is set once in the constructor rather than computed from properties.
        /// </summary>
        public DbGcMsVerticalInnerBend()
        {
            Text = "Секция угловая вертикальная внутренняя";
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
        public string BendInnerSeria { set; get; }

        public Type BendInnerSeriaTable
        {
            get { return typeof (DbScsGcFitting); }
        }

        public string BendInnerSeriaField
        {
            get { return "Series"; }
        }

        /// <summary>
        ///   Фильтр выбора серии угла
        /// </summary>
        /// <param name="gutterFitting"> Сущность соединительного элемента </param>
        /// <returns> Результат </returns>
        public bool BendInnerSeriaFilter(DbScsGcFitting gutterFitting)
        {
            // No angle check is made here, so every inner vertical bend fitting type qualifies.
            if (gutterFitting.FittingType != ScsGutterFittingTypeEnum.VERTICAL_BEND_INNER)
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
        public string BendInnerCoverSeria { set; get; }

        public Type BendInnerCoverSeriaTable
        {
            get { return typeof (DbScsGcCoverUnit); }
        }

        public string BendInnerCoverSeriaField
        {
            get { return "Series"; }
        }

        /// <summary>
        ///   Фильтр выбора серии крышки
        /// </summary>
        /// <param name="gutterCoverCanal"> Сущность крышки </param>
        /// <returns> Результат </returns>
        public bool BendInnerCoverSeriaFilter(DbScsGcCoverUnit gutterCoverCanal)
        {
            // Only covers of the inner vertical bend type appear in the cover series list.
            if (gutterCoverCanal.CoverType != ScsGcCoverType.VERTICAL_BEND_INNER)
                return false;
            return true;
        }

        #endregion
    }
}
