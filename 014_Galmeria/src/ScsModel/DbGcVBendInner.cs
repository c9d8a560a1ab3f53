using System;
using System.Xml.Serialization;
using Galmeria.Data;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.SCS;
using Galmeria.SCS.DbObjects;

// ReSharper disable once CheckNamespace
namespace Galmeria.SCS
{
    /// <summary>
    /// Inner vertical corner section whose selectable bend series depends on BendType (the counterpart of DbGcVBendOuter).
    /// </summary>
    [ItemSerializable]
    public class DbGcVBendInner : DbGcMsPart
    {
        public override bool IsSubDbElements
        {
            get { return true; }
        }

        public override string Category
        {
            get { return "Секция угловая вертикальная внутренняя"; }
        }

        public override string Text
        {
            get
            {
                switch (BendType)
                {
                    case ScsVerticalBendTypeEnum.ANGLE_90:
                        return "Секция угловая внутренняя на 90 градусов";
                    case ScsVerticalBendTypeEnum.ANGLE_45:
                        return "Секция угловая внутренняя на 45 градусов";
                    case ScsVerticalBendTypeEnum.ANGLE_0_90:
                        return "Секция угловая внутренняя на 0-90 градусов";
                    // OTHER shows the same 90-degree text as ANGLE_90.
                    case ScsVerticalBendTypeEnum.OTHER:
                        return "Секция угловая внутренняя на 90 градусов";
                    default:
                        // Any enum value not listed above makes reading Text throw.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        #region Вертикальный изгиб

        
        private ScsVerticalBendTypeEnum _bendType;

        /// <summary>
        ///   Вертикальный угол поворота
        /// </summary>
        [DatabaseSerializable]
        public ScsVerticalBendTypeEnum BendType
        {
            get { return _bendType; }
            set
            {
                _bendType = value;
            }
        }

        #endregion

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
            get { return typeof(DbScsGcFitting); }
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
            // Only inner vertical bends with the same angle as this section are offered, so
            // changing BendType changes which series qualify.
            if (gutterFitting.FittingType != ScsGutterFittingTypeEnum.VERTICAL_BEND_INNER)
                return false;
            if (gutterFitting.VerticalBendType != BendType)
                return false;
            return true;
        }

        #endregion

        #region Серия крышки

        /// <summary>
        ///   Серия крышки
        /// </summary>
        [PropertyOrder(501)]
        [Property(Category = "Секция угловая", Text = "Серия крышки", TypeConverter = typeof(DbValueListConverter<string>), HasResetMenuItem = true)]
        [DynamicPropertyFilter("IsEnabled", "True", "Да")]
        [DynamicPropertyFilter("IsUse", "True", "Да")]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        public string BendInnerCoverSeria { set; get; }

        public Type BendInnerCoverSeriaTable
        {
            get { return typeof(DbScsGcCoverUnit); }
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
            // Only inner vertical bend covers qualify; series is not filtered by angle here.
            if (gutterCoverCanal.CoverType != ScsGcCoverType.VERTICAL_BEND_INNER)
                return false;

            return true;
        }

        #endregion

        public override Enum Image
        {
            get { return IsEnabled ? Galmeria.ObjectLib.WireCommon.Images.AngleInside : Galmeria.ObjectLib.WireCommon.Images.AngleInsideNone; }
        }
        }
}
