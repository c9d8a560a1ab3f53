/*
 * Describes a database-serializable horizontal corner section of a gutter-channel mount system
 * whose display text depends on the stored bend type. Two string properties select a corner series
 * and a cover series. Each is paired with a table type, a field name and a filter method that
 * decides which rows of that table qualify. Both properties carry dynamic filters on IsUse and
 * IsEnabled. The corner-series filter accepts only bend fittings whose own bend type matches this
 * section's, where DIRECT and OTHER sections both map to DIRECT fittings.
 */
using System;
using Galmeria.Data;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;
using Galmeria.Studio.Reflection;

namespace Galmeria.SCS
{
    [ItemSerializable]
    public class DbGcHBend : DbGcMsPart
    {
        #region Fields
        private ScsBendTypeEnum _bendType;
        #endregion
        
        #region Implementation of the ACS.

        public override bool IsSubDbElements { get { return true; } }
        public override string Category { get { return "Секция угловая горизонтальная"; } }
        /// <summary>
        /// DIRECT and OTHER share the 90-degree text. Any bend type not listed throws
        /// ArgumentOutOfRangeException, so reading Text fails for such a value.
        /// </summary>
        public override string Text { get
        {
            switch (BendType)
            {
                case ScsBendTypeEnum.DIRECT:
                case ScsBendTypeEnum.OTHER:
                    return "Секция угловая горизонтальная на 90 градусов";
                case ScsBendTypeEnum.OPTIONAL:
                    return "Секция угловая горизонтальная на 0-90 градусов";
                case ScsBendTypeEnum.ANGLE_45:
                    return "Секция угловая горизонтальная на 45 градусов";
                case ScsBendTypeEnum.OPTIONAL_0_45:
                    return "Секция угловая горизонтальная на 0-45 градусов";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        } }
        #endregion

        #region Serializable properties.
        [DatabaseSerializable]
        public ScsBendTypeEnum BendType
        {
            get { return _bendType; }
            // The setter only stores the value; it does not touch the series properties or raise
            // any event.
            set
            {
                _bendType = value;
            }
        }

        [Property(Text = "Серия угла", Category = "Секция угловая", TypeConverter = typeof(DbValueListConverter<string>), HasResetMenuItem = true)]
        [PropertyOrder(300)]
        [DynamicPropertyFilter("IsUse", "True", "Да")]
        [DynamicPropertyFilter("IsEnabled", "True", "Да")]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        public string BendSeria { get; set; }

        /// <summary>
        /// BendSeriaTable and BendSeriaField name the table and column that series values come
        /// from; BendSeriaFilter then accepts or rejects each row.
        /// </summary>
        public Type BendSeriaTable { get { return typeof(DbScsGcFitting); } }
        public string BendSeriaField { get { return "Series"; } }
        public bool BendSeriaFilter(DbScsGcFitting gutterFitting)
        {
            // Fittings that are not bends are rejected before any bend type is compared.
            if (gutterFitting.FittingType != ScsGutterFittingTypeEnum.BEND) return false;
            switch (BendType)
            {
                // Example: a section whose BendType is OTHER accepts a fitting of type DIRECT but
                // rejects a fitting of type OTHER.
                case ScsBendTypeEnum.DIRECT:
                case ScsBendTypeEnum.OTHER:
                    if (gutterFitting.BendType != ScsBendTypeEnum.DIRECT) return false;
                    break;
                case ScsBendTypeEnum.OPTIONAL:
                    if (gutterFitting.BendType != ScsBendTypeEnum.OPTIONAL) return false;
                    break;
                case ScsBendTypeEnum.ANGLE_45:
                    if (gutterFitting.BendType != ScsBendTypeEnum.ANGLE_45) return false;
                    break;
                case ScsBendTypeEnum.OPTIONAL_0_45:
                    if (gutterFitting.BendType != ScsBendTypeEnum.OPTIONAL_0_45) return false;
                    break;
                default:
                    // Bend types that are not listed throw here instead of returning false.
                    throw new ArgumentOutOfRangeException();
            }
            return true;
        }

        [Property(Text = "Серия крышки", Category = "Секция угловая", TypeConverter = typeof(DbValueListConverter<string>), HasResetMenuItem = true)]
        [DynamicPropertyFilter("IsUse", "True", "Да")]
        [DynamicPropertyFilter("IsEnabled", "True", "Да")]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(301)]
        public string BendCoverSeria { get; set; }

        public Type BendCoverSeriaTable { get { return typeof(DbScsGcCoverUnit); } }
        public string BendCoverSeriaField { get { return "Series"; } }
        public bool BendCoverSeriaFilter( DbScsGcCoverUnit gutterCoverCanal)
        {
            // Only cover units of the bend type qualify; unlike BendSeriaFilter, this section's
            // bend type plays no part.
            if ( gutterCoverCanal.CoverType != ScsGcCoverType.BEND) return false;
            return true;
        } 
        #endregion

        /// <summary>
        /// Disabled sections show the "none" variant of the corner icon.
        /// </summary>
        public override Enum Image { get { return IsEnabled ? Galmeria.ObjectLib.WireCommon.Images.AnglePlain : Galmeria.ObjectLib.WireCommon.Images.AnglePlainNone; } }
    }
}
