/*
 * Persisted model of a transitional connecting section whose PassageType picks the orientation: 0
 * is horizontal, any other value is vertical. Each series property has companion Table, Field and
 * Filter members that name a catalogue type, its "Series" column and a predicate. The predicate
 * keeps only records whose type matches the current orientation. Image and Text are also chosen
 * from PassageType, and Text ignores assignments.
 */
using Galmeria.ObjectLib.WireCommon;
using Galmeria.SCS.DbObjects;
using System;

namespace Galmeria.SCS
{
	/// <summary>
	/// Секция соединительная переходная
	/// </summary>
	[Galmeria.Studio.Reflection.ItemSerializable]
    public class DbGcMsPassage : DbGcMsPart
    {
        //Из сериализации
        /// <summary>
        /// Тип переходной секции (горизонт, верт)
        /// 0 - горизонт
        /// иначе - вертикаль
        /// </summary>
        [Galmeria.Data.DatabaseSerializable]
        public int PassageType { get; set; }

        /// <summary>
        /// Серия переходной части
        /// gutter_fitting
        /// </summary>
        [Galmeria.Reflection.DynamicPropertyFilter("IsEnabled", new string[] { "True", "Да" })]
        [Galmeria.Reflection.DynamicPropertyFilter("IsUse", new string[] { "True", "Да" })]
        [Galmeria.Reflection.Property(Text = "Серия соединителя", Category = "Секция переходная горизонтальная", TypeConverter = typeof(Galmeria.Data.DbValueListConverter<string>), HasResetMenuItem = true)]
        [Galmeria.Data.DatabaseSerializable(PropertyType = Galmeria.Data.DbSerializablePropertyType.Primitive)]
        [Galmeria.Reflection.PropertyOrder(800)]
        public string PassageSeria { get; set; }
        /// <summary>
        /// Catalogue table that supplies the values for PassageSeria.
        /// </summary>
        public Type PassageSeriaTable
        {
            get { return typeof(DbScsGcFitting); }
        }
        /// <summary>
        /// Column of that table that holds the series value.
        /// </summary>
        public string PassageSeriaField
        {
            get { return "Series"; }
        }
        /// <summary>
        /// Accepts a fitting only when its type matches the orientation. For example, PassageType 2
        /// accepts VERTICAL_PASSAGE only, and fittings of any other type are always rejected.
        /// </summary>
        public bool PassageSeriaFilter(DbScsGcFitting gutterFitting)
        {
            if ((PassageType == 0) && (gutterFitting.FittingType == ScsGutterFittingTypeEnum.HORIZONTAL_PASSAGE))
                return true;
            if ((PassageType != 0) && (gutterFitting.FittingType == ScsGutterFittingTypeEnum.VERTICAL_PASSAGE))
                return true;
            return false;
        }

        /// <summary>
        /// Серия крышки переходной части
        /// gutter_cover_unit
        /// </summary>
        [Galmeria.Reflection.Property(Text = "Серия крышки", Category = "Секция переходная горизонтальная", TypeConverter = typeof(Galmeria.Data.DbValueListConverter<string>), HasResetMenuItem = true)]
        [Galmeria.Reflection.DynamicPropertyFilter("IsEnabled", new string[] { "True", "Да" })]
        [Galmeria.Reflection.DynamicPropertyFilter("IsUse", new string[] { "True", "Да" })]
        [Galmeria.Data.DatabaseSerializable(PropertyType = Galmeria.Data.DbSerializablePropertyType.Primitive)]
        [Galmeria.Reflection.PropertyOrder(801)]
        public string PassageCoverSeria { get; set; }
        /// <summary>
        /// Catalogue table that supplies the values for PassageCoverSeria.
        /// </summary>
        public Type PassageCoverSeriaTable
        {
            get { return typeof(DbScsGcCoverUnit); }
        }
        public string PassageCoverSeriaField
        {
            get { return "Series"; }
        }
        /// <summary>
        /// Same rule as PassageSeriaFilter, applied to the cover type. PassageType 0 accepts only
        /// HORIZONTAL_PASSAGE covers.
        /// </summary>
        public bool PassageCoverSeriaFilter(DbScsGcCoverUnit gutterCoverCanal)
        {
            if ((PassageType == 0) && (gutterCoverCanal.CoverType == ScsGcCoverType.HORIZONTAL_PASSAGE))
                return true;
            if ((PassageType != 0) && (gutterCoverCanal.CoverType == ScsGcCoverType.VERTICAL_PASSAGE))
                return true;
            return false;
        }

        /// <summary>
        /// Иконка
        /// </summary>
        public override System.Enum Image
        {
            get
            {
                // Four icons in total: orientation crossed with IsEnabled, where the "None"
                // variants are used for disabled sections.
                if (PassageType == 0)
                {
                    if (IsEnabled)
                        return Images.GcPassage;
                    return Images.GcPassageNone;
                }
                if (IsEnabled)
                    return Images.GcPassageVertical;
                return Images.GcPassageVerticalNone;
            }
        }
        /// <summary>
        /// Категория:
        /// Секция соединительная переходная
        /// </summary>
        public override string Category
        {
            get { return "Секция соединительная переходная"; }
        }
		public override bool IsSubDbElements
		{
			get { return true; }
		}
		/// <summary>
		/// Наименование:
		/// Секция соединительная горизонтальная
		/// или
		/// Секция соединительная вертикальная
		/// </summary>
		public override string Text
        {
            // Assigned values are discarded; the name is always derived from PassageType.
            set { }//no code
            get
            {
                if (PassageType == 0)
                    return "Секция соединительная переходная горизонтальная";
                return "Секция соединительная переходная вертикальная";
            }
        }
    }

}
