/*
 * Describes a horizontal corner section of a gutter-channel mount system, with a fixed category
 * and display text set in the constructor. Like DbGcHBend, it offers a corner series and a cover
 * series, each with a table type, a field name and a row filter, and each carrying dynamic filters
 * on IsEnabled and IsUse. Here, however, the series filter ignores bend type, and cover rows come
 * from the gutter supplement table.
 */
using System;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;
using Galmeria.Studio.Reflection;

namespace Galmeria.SCS
{
    [ItemSerializable]
    public class DbGcMsBend : DbGcMsPart
    {
        public DbGcMsBend()
        {
            // Assigns the inherited Text once; nothing in this class changes it afterwards.
            base.Text = "Секция угловая горизонтальная";
        }

        public override string Category { get { return "Секция угловая горизонтальная"; } }

        #region Serializable properties.
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(300)]
        [Property(Text = "Угол горизонтальный", Category = "Секция угловая горизонтальная", TypeConverter = typeof(DbValueListConverter<string>), HasResetMenuItem = true)]
        [DynamicPropertyFilter("IsEnabled", "True", "Да")]
        [DynamicPropertyFilter("IsUse", "True", "Да")]
        public string BendSeria { get; set; }

        public Type BendSeriaTable { get { return typeof(DbScsGcFitting); } }
        public string BendSeriaField { get { return "Series"; } }
        public bool BendSeriaFilter(DbScsGcFitting gutterFitting)
        {
            // Any bend fitting qualifies, whatever its bend type.
            if (gutterFitting.FittingType != ScsGutterFittingTypeEnum.BEND) return false;
            return true;
        }

        [DynamicPropertyFilter("IsUse", "True", "Да")]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(301)]
        [Property(Text = "Крышка (Секция угловая)", Category = "Секция угловая горизонтальная", TypeConverter = typeof(DbValueListConverter<string>), HasResetMenuItem = true)]
        [DynamicPropertyFilter("IsEnabled", "True", "Да")]
        public string BendCoverSeria { get; set; }

        public Type BendCoverSeriaTable { get { return typeof(DbScsGutterSupplement); } }
        public string BendCoverSeriaField { get { return "Series"; } }
        public bool BendCoverSeriaFilter(DbScsGutterSupplement gutterCoverCanal)
        {
            // Both checks must pass: the supplement must be a cover, and of the bend cover type.
            if (gutterCoverCanal.CanalSupplement != ScsCanalSupplementEnum.COVER) return false;
            if (gutterCoverCanal.CoverType != ScsGcCoverType.BEND) return false;
            return true;
        }
        #endregion
    }
}
