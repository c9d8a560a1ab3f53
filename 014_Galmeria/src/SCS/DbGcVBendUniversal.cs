/*
 * A universal vertical corner part with a fixed category and text. It stores one corner series,
 * chosen from a database value list. The list is described by a companion entity type, the field
 * name "Series" and a filter method. The filter accepts only universal vertical bend fittings of
 * the ANGLE_90 variant.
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
    public class DbGcVBendUniversal : DbGcMsPart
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
            get { return "Секция угловая вертикальная универсальная"; }
        }

        public override string Text
        {
            get { return "Секция угловая вертикальная универсальная +/-90 градусов"; }
        }

        #region Серия угла

                /// <summary>
        ///   Серия угла
        /// </summary>
        [PropertyOrder(500)]
        [DynamicPropertyFilter("IsEnabled", "True", "Да")]
        [DynamicPropertyFilter("IsUse", "True", "Да")]
        [Property(Category = "Секция угловая", Text = "Серия угла", TypeConverter = typeof(DbValueListConverter<string>), HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        public string BendSeria { set; get; }

        public Type BendSeriaTable
        {
            get { return typeof(DbScsGcFitting); }
        }

        public string BendSeriaField
        {
            get { return "Series"; }
        }

        /// <summary>
        ///   Фильтр выбора серии угла
        /// </summary>
        /// <param name="gutterFitting"> Сущность соединительного элемента </param>
        /// <returns> Результат </returns>
        public bool BendSeriaFilter(DbScsGcFitting gutterFitting)
        {
            // Two conditions must hold: the fitting is a universal vertical bend, and its
            // universal bend type is ANGLE_90. Other universal variants are rejected. This matches
            // the fixed "+/-90" text.
            if (gutterFitting.FittingType != ScsGutterFittingTypeEnum.VERTICAL_BENT_UNIVERSE)
                return false;
            if (gutterFitting.VerticalUniversalBendType != ScsVerticalUniversalBendTypeEnum.ANGLE_90)
                return false;
            return true;
        }

        #endregion

        public override Enum Image
        {
            // The icon depends only on IsEnabled. Enabled parts show the vertical-angle icon, and
            // disabled parts show its "none" variant.
            get { return IsEnabled ? Galmeria.ObjectLib.WireCommon.Images.AngleVertical : Galmeria.ObjectLib.WireCommon.Images.AngleVerticalNone; }
        }
        }
}
