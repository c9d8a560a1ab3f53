/*
 * An external vertical corner part whose display text depends on its bend angle type. It stores
 * two series, for the corner and for the cover, each chosen from a database value list. The list
 * is described by a companion type property, the field name "Series" and a filter method. The
 * corner filter matches both the fitting kind and the part's BendType, so changing BendType
 * changes which corner series pass. The cover filter checks only the cover kind. The icon shows
 * whether the part is enabled.
 */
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
    [ItemSerializable]
    public class DbGcVBendOuter : DbGcMsPart
    {
        /// <summary>
        /// Always true for this part type.
        /// </summary>
        public override bool IsSubDbElements
        {
            get { return true; }
        }

        public override string Category
        {
            get { return "Секция угловая вертикальная внешняя"; }
        }

        public override string Text
        {
            get
            {
                // OTHER shows the same text as ANGLE_90. Any value outside the four handled
                // members, for example an undefined integer cast to the enum, throws
                // ArgumentOutOfRangeException when Text is read.
                switch (BendType)
                {
                    case ScsVerticalBendTypeEnum.ANGLE_90:
                        return "Секция угловая внешняя на 90 градусов";
                    case ScsVerticalBendTypeEnum.ANGLE_45:
                        return "Секция угловая внешняя на 45 градусов";
                    case ScsVerticalBendTypeEnum.ANGLE_0_90:
                        return "Секция угловая внешняя на 0-90 градусов";
                    case ScsVerticalBendTypeEnum.OTHER:
                        return "Секция угловая внешняя на 90 градусов";
                    default:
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
            // BendType drives both Text and the corner series filter. It is stored as a plain
            // database field with no change notification.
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
        public string BendOuterSeria { set; get; }

        public Type BendOuterSeriaTable
        {
            get { return typeof(DbScsGcFitting); }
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
            // Both checks must pass. For example, a part with BendType ANGLE_45 accepts only
            // external vertical bend fittings whose VerticalBendType is ANGLE_45. An ANGLE_90
            // fitting of the same kind is rejected.
            if (gutterFitting.FittingType != ScsGutterFittingTypeEnum.VERTICAL_BEND_OUTER)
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
        public string BendOuterCoverSeria { set; get; }

        public Type BendOuterCoverSeriaTable
        {
            get { return typeof(DbScsGcCoverUnit); }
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
            // A cover passes on its kind alone. Its angle is not compared with BendType, so covers
            // for every angle of the external vertical bend kind pass.
            if (gutterCoverCanal.CoverType != ScsGcCoverType.VERTICAL_BEND_OUTER)
                return false;

            return true;
        }

        #endregion

        public override Enum Image
        {
            // Enabled parts show the outside-angle icon. Disabled parts show its "none" variant.
            get { return IsEnabled ? Galmeria.ObjectLib.WireCommon.Images.AngleOutSide : Galmeria.ObjectLib.WireCommon.Images.AngleOutSideNone; }
        }
        }
}
