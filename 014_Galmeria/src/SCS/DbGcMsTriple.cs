/*
 * Describes a horizontal T-shaped section as a serializable part with two database-referenced
 * series, one for the section and one for its cover. Each series string is paired by name with a
 * table type, the field "Series" and a filter method, and the constructor sets the display text
 * when the object is created.
 */
using System;
using System.ComponentModel;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;

namespace Galmeria.SCS
{
    [ItemSerializable]
    public class DbGcMsTriple : DbGcMsPart
    {
        public DbGcMsTriple()
        {
            Text = "Секция Т-образная горизонтальная";
        }

        [PropertyOrder(600)]
        [Property(Text = "Секция Т-образная горизонтальная", TypeConverter = typeof(DbValueListConverter<string>), Category = "Секция Т-образная горизонтальная", HasResetMenuItem = true)]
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
        [Property(Text = "Крышка (Секция Т-образная горизонтальная)", TypeConverter = typeof(DbValueListConverter<string>), Category = "Секция Т-образная горизонтальная", HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Ref)]
        [DynamicPropertyFilter("IsEnabled", "True", "Да")]
        [DynamicPropertyFilter("IsUse", "True", "Да")]
        public string TripleCoverSeria { get; set; }

        public Type TripleCoverSeriaTable { get { return typeof(DbObjects.DbScsGutterSupplement); } }
        public string TripleCoverSeriaField { get { return "Series"; } }

        /// <summary>
        /// A supplement passes only when both checks hold: it must be a cover and its cover type
        /// must be TRIPLE, so a TRIPLE-typed supplement that is not a cover is rejected.
        /// </summary>
        public bool TripleCoverSeriaFilter(DbObjects.DbScsGutterSupplement gutterCoverCanal)
        {
            if (gutterCoverCanal.CanalSupplement != ScsCanalSupplementEnum.COVER) return false;
            if (gutterCoverCanal.CoverType != ScsGcCoverType.TRIPLE) return false;
            return true;
        }
    }
}
