/*
 * Describes a horizontal T-shaped tray section whose display text depends on the serialized
 * TripleType value, with a tray series and a cover series stored as database references. Each
 * series is paired by name with a table type, the field "Series" and a filter, and the icon
 * switches between enabled and disabled images with IsEnabled.
 */
using System;
using System.ComponentModel;
using Galmeria.Data;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;

namespace Galmeria.SCS
{
    [ItemSerializable]
    public class DbGcTriple : DbGcMsPart
    {
        public override bool IsSubDbElements { get { return true; } }

        public override string Category
        {
            get { return "Секция Т-образная горизонтальная"; }
        }

        public override string Text
        {
            get
            {
                // Only 0 selects the variant with a tray width change; any other value, such as 1
                // or -1, yields the text without a width change.
                if (TripleType == 0)
                    return "Секция Т-образная горизонтальная со сменой ширины лотка";
                return "Секция Т-образная горизонтальная без смены ширины лотка";
            }
        }

        /// <summary>
        /// Carries only DatabaseSerializable and no Property attribute, unlike the series
        /// properties below.
        /// </summary>
        [DatabaseSerializable]
        public int TripleType { get; set; }

        [PropertyOrder(600)]
        [Property(Text = "Серия лотка", TypeConverter = typeof(DbValueListConverter<string>), Category = "Секция Т-образная горизонтальная", HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Ref)]
        [DynamicPropertyFilter("IsEnabled", "True", "Да")]
        [DynamicPropertyFilter("IsUse", "True", "Да")]
        public string TripleSeria { get; set; }

        public Type TripleSeriaTable { get { return typeof(DbObjects.DbScsGcFitting); } }
        public string TripleSeriaField { get { return "Series"; } }

        /// <summary>
        /// Admits only fittings of the TRIPLE type.
        /// </summary>
        public bool TripleSeriaFilter(DbObjects.DbScsGcFitting gutterFitting)
        {
            if (gutterFitting.FittingType != ScsGutterFittingTypeEnum.TRIPLE) return false;
            return true;
        }

        [PropertyOrder(601)]
        [Property(Text = "Серия крышки", TypeConverter = typeof(DbValueListConverter<string>), Category = "Секция Т-образная горизонтальная", HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Ref)]
        [DynamicPropertyFilter("IsEnabled", "True", "Да")]
        [DynamicPropertyFilter("IsUse", "True", "Да")]
        public string TripleCoverSeria { get; set; }

        public Type TripleCoverSeriaTable { get { return typeof(DbObjects.DbScsGcCoverUnit); } }
        public string TripleCoverSeriaField { get { return "Series"; } }

        /// <summary>
        /// Unlike the fitting filter, cover units come from DbScsGcCoverUnit and are checked only
        /// by CoverType, which must be TRIPLE.
        /// </summary>
        public bool TripleCoverSeriaFilter(DbObjects.DbScsGcCoverUnit gutterCoverCanal)
        {
            if (gutterCoverCanal.CoverType != ScsGcCoverType.TRIPLE) return false;
            return true;
        }
        public override Enum Image
        {
            get
            {
                if (IsEnabled)
                    return Galmeria.ObjectLib.WireCommon.Images.Triple;
                else
                    return Galmeria.ObjectLib.WireCommon.Images.TripleNone;
            }
        }
    }
}
