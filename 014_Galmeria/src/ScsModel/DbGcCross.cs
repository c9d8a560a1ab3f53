using System;
using System.ComponentModel;
using Galmeria.Data;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;

namespace Galmeria.SCS
{
    /// <summary>
    /// Horizontal cross section of a tray configuration; CrossType 0 is the U cross (CrossU), any other value the Y
    /// cross (the counterpart of DbGcTriple).
    /// </summary>
    [ItemSerializable]
    public class DbGcCross : DbGcMsPart
    {
        public override bool IsSubDbElements { get { return true; } }

        public override string Category
        {
            get { return "Секция крестообразная горизонтальная"; }
        }

        public override string Text
        {
            get
            {
                // CrossType 0 means the width changes at the cross; every other value is shown as
                // "no width change".
                if (CrossType == 0)
                    return "Секция крестообразная горизонтальная со сменой ширины лотка";
                return "Секция крестообразная горизонтальная без смены ширины лотка";
            }
        }

        [DatabaseSerializable]
        public int CrossType { get; set; }

        [PropertyOrder(700)]
        [Property(Text = "Серия лотка", TypeConverter = typeof(DbValueListConverter<string>), Category = "Секция крестообразная горизонтальная", HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Ref)]
        [DynamicPropertyFilter("IsEnabled", "True", "Да")]
        [DynamicPropertyFilter("IsUse", "True", "Да")]
        public string CrossSeria { get; set; }

        /// <summary>
        /// The table, field and filter members share the property's name with a suffix; the
        /// value-list converter is expected to find them by that name, so renaming the property
        /// means renaming all three.
        /// </summary>
        public Type CrossSeriaTable { get { return typeof(DbObjects.DbScsGcFitting); } }
        public string CrossSeriaField { get { return "Series"; } }

        /// <summary>
        /// Limits the tray series list to fittings of the cross type; any other fitting type is
        /// hidden.
        /// </summary>
        public bool CrossSeriaFilter(DbObjects.DbScsGcFitting gutterFitting)
        {
            if (gutterFitting.FittingType != ScsGutterFittingTypeEnum.CROSS) return false;
            return true;
        }

        [PropertyOrder(701)]
        [Property(Text = "Серия крышки", TypeConverter = typeof(DbValueListConverter<string>), Category = "Секция крестообразная горизонтальная", HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Ref)]
        [DynamicPropertyFilter("IsEnabled", "True", "Да")]
        [DynamicPropertyFilter("IsUse", "True", "Да")]
        public string CrossCoverSeria { get; set; }

        /// <summary>
        /// Covers here come from the cover-unit table, unlike the metal-structure cross, which takes
        /// them from supplements.
        /// </summary>
        public Type CrossCoverSeriaTable { get { return typeof(DbObjects.DbScsGcCoverUnit); } }
        public string CrossCoverSeriaField { get { return "Series"; } }

        /// <summary>
        /// Only cover units of the cross type are offered as the cover series.
        /// </summary>
        public bool CrossCoverSeriaFilter(DbObjects.DbScsGcCoverUnit gutterCoverCanal)
        {
            if (gutterCoverCanal.CoverType != ScsGcCoverType.CROSS) return false;
            return true;
        }
        public override Enum Image
        {
            get
            {
                // The greyed image is shown while the part is disabled.
                if (IsEnabled)
                    return Galmeria.ObjectLib.WireCommon.Images.Cross;
                else
                    return Galmeria.ObjectLib.WireCommon.Images.CrossNone;
            }
        }
    }
}
