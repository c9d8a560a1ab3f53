using System;
using System.ComponentModel;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;

namespace Galmeria.SCS
{
    /// <summary>
    /// Cross section of a mount system of the old configuration (the counterpart of DbGcMsTriple).
    /// </summary>
    [ItemSerializable]
    public class DbGcMsCross : DbGcMsPart
    {
        public DbGcMsCross()
        {
            Text = "Секция крестообразная горизонтальная";
        }

        [PropertyOrder(700)]
        [Property(Text = "Секция крестообразная горизонтальная", TypeConverter = typeof(DbValueListConverter<string>), Category = "Секция крестообразная горизонтальная", HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Ref)]
        [DynamicPropertyFilter("IsEnabled", "True", "Да")]
        [DynamicPropertyFilter("IsUse", "True", "Да")]
        public string CrossSeria { get; set; }

        public Type CrossSeriaTable { get { return typeof(DbObjects.DbScsGcFitting); } }
        public string CrossSeriaField { get { return "Series"; } }

        /// <summary>
        /// Only cross fittings are offered as the tray series.
        /// </summary>
        public bool CrossSeriaFilter(DbObjects.DbScsGcFitting gutterFitting)
        {
            if (gutterFitting.FittingType != ScsGutterFittingTypeEnum.CROSS) return false;
            return true;
        }

        [PropertyOrder(701)]
        [Property(Text = "Крышка (Секция крестообразная горизонтальная)", TypeConverter = typeof(DbValueListConverter<string>), Category = "Секция крестообразная горизонтальная", HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Ref)]
        [DynamicPropertyFilter("IsEnabled", "True", "Да")]
        [DynamicPropertyFilter("IsUse", "True", "Да")]
        public string CrossCoverSeria { get; set; }

        /// <summary>
        /// Covers are picked from the supplements table, which also holds other kinds of
        /// supplement.
        /// </summary>
        public Type CrossCoverSeriaTable { get { return typeof(DbObjects.DbScsGutterSupplement); } }
        public string CrossCoverSeriaField { get { return "Series"; } }

        /// <summary>
        /// Both checks are needed: the supplement must be a cover, and that cover must be of the
        /// cross type.
        /// </summary>
        public bool CrossCoverSeriaFilter(DbObjects.DbScsGutterSupplement gutterCoverCanal)
        {
            if (gutterCoverCanal.CanalSupplement != ScsCanalSupplementEnum.COVER) return false;
            if (gutterCoverCanal.CoverType != ScsGcCoverType.CROSS) return false;
            return true;
        }
    }
}
