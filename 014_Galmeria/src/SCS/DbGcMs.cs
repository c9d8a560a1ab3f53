/*
 * Defines part objects for straight gutter sections, each a DbGcMsPart with its own fixed
 * category, caption and icon. Series properties are plain strings stored through
 * DatabaseSerializable and edited with DbValueListConverter. Beside each one, members named by
 * adding Table and Field to the property name give the database type and the Series column the
 * choices come from. Where several kinds of rows share one table, a Filter method with the same
 * prefix accepts only the matching kind.
 */
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Design;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using System;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using System.ComponentModel;
using Galmeria.SCS.DbObjects;
using Galmeria.ObjectLib.WireCommon;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Media;
using Color = System.Windows.Media.Color;

namespace Galmeria.SCS
{
    /// <summary>
    /// Straight segment that combines gutter series, cover series and a completion type. Its
    /// caption is fixed, and the empty setter keeps no assigned text.
    /// </summary>
    [ItemSerializable]
    public class DbGcStrightSegment : DbGcMsPart
    {
        public override string Category
        {
            get
            {
                return "Секция прямая";
            }
        }

        public override string Text
        {
            get
            {
                return "Секция прямая";
            }
            set
            {
            }
        }

        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(200)]
        [Galmeria.Reflection.Property(Text = "Серия лотка", Category = "Секция прямая", TypeConverter = typeof(DbValueListConverter<string>), HasResetMenuItem = true)]
        public string GutterSeria { get; set; }

        /// <summary>
        /// Gutter series choices come from DbScsGutterCanal rows, in the column named by
        /// GutterSeriaField.
        /// </summary>
        public Type GutterSeriaTable
        {
            get { return typeof(DbScsGutterCanal); }
        }

        public string GutterSeriaField
        {
            get { return "Series"; }
        }

        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [Galmeria.Reflection.Property(Text = "Серия крышки", Category = "Секция прямая", TypeConverter = typeof(DbValueListConverter<string>), HasResetMenuItem = true)]
        [PropertyOrder(201)]
        public string GutterCoverSeria { get; set; }

        /// <summary>
        /// Cover series come from DbScsGutterCover here, while DbGcMsCover below picks from the
        /// shared supplement table.
        /// </summary>
        public Type GutterCoverSeriaTable
        {
            get { return typeof(DbScsGutterCover); }
        }

        public string GutterCoverSeriaField
        {
            get { return "Series"; }
        }

        [PropertyOrder(201)]
        [DatabaseSerializable]
        [Galmeria.Reflection.Property(Text = "Тип комплектации", Category = "Комплектация")]
        public DbGcStrightSegmentComplectType ComplectType { get; set; }

        /// <summary>
        /// Any IsEnabled value other than true shows the GcSegmentNone icon.
        /// </summary>
        public override Enum Image
        {
            get { return (IsEnabled == true) ? Galmeria.ObjectLib.WireCommon.Images.GcSegment : Galmeria.ObjectLib.WireCommon.Images.GcSegmentNone; }
        }
    }

    /// <summary>
    /// Partition counterpart of the straight segment: it follows the same fixed category and icon
    /// rule, with series drawn from DbScsGutterPartition.
    /// </summary>
    [ItemSerializable]
    public class DbGcStrightPartition : DbGcMsPart
    {
        public override string Category
        {
            get
            {
                return "Секция прямая";
            }
        }

        public override string Text
        {
            get
            {
                return "Перегородка";
            }
            set
            {
            }
        }

        [Galmeria.Reflection.Property(Text = "Серия перегородки", Category = "Секция прямая", TypeConverter = typeof(DbValueListConverter<string>), HasResetMenuItem = true)]
        [PropertyOrder(202)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        public string GutterPartitionSeria { get; set; }

        public Type GutterPartitionSeriaTable
        {
            get { return typeof(DbScsGutterPartition); }
        }

        public string GutterPartitionSeriaField
        {
            get { return "Series"; }
        }

        [Galmeria.Reflection.Property(Text = "Тип комплектации", Category = "Комплектация")]
        [PropertyOrder(201)]
        [DatabaseSerializable]
        public DbGcStrightSegmentComplectType ComplectType { get; set; }

        public override Enum Image
        {
            get { return (IsEnabled == true) ? Galmeria.ObjectLib.WireCommon.Images.GcSegment : Galmeria.ObjectLib.WireCommon.Images.GcSegmentNone; }
        }
    }
    /// <summary>
    /// Gutter-only part whose caption is assigned in the constructor through the base Text property
    /// rather than overridden, and whose icon does not depend on IsEnabled.
    /// </summary>
    [ItemSerializable]
    public class DbGcGutterSeria : DbGcMsPart
    {
        public DbGcGutterSeria()
        {
            Text = "Лоток";
        }

        public override string Category
        {
            get
            {
                return "Секция прямая";
            }
        }

        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(200)]
        [Galmeria.Reflection.Property(Text = "Серия лотка", Category = "Секция прямая", TypeConverter = typeof(DbValueListConverter<string>), HasResetMenuItem = true)]
        public string GutterSeria { get; set; }

        public Type GutterSeriaTable
        {
            get { return typeof(DbScsGutterCanal); }
        }

        public string GutterSeriaField
        {
            get { return "Series"; }
        }

        public override Enum Image
        {
            get { return Acad.Images.Gutter; }
        }
    }
    /// <summary>
    /// Partition with a quantity. Unlike DbGcStrightPartition, it picks its series from
    /// DbScsGutterSupplement and uses GutterPartitionSeriaFilter to narrow that table.
    /// </summary>
    [ItemSerializable]
    public class DbGcMsPartition : DbGcMsPart
    {
        /// <summary>
        /// Starts at one partition; it is stored as a double, and the setter does not check its
        /// range.
        /// </summary>
        private double _count = 1;

        public DbGcMsPartition()
        {
            Text = "Перегородка";
        }

        public override string Category
        {
            get { return "Секция прямая"; }
        }

        [DatabaseSerializable]
        [Galmeria.Reflection.Property(Text = "Кол-во", Category = "Секция прямая")]
        public double Count
        {
            get { return _count; }
            set { _count = value; }
        }

        [PropertyOrder(202)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [Galmeria.Reflection.Property(Text = "Перегородка", Category = "Секция прямая", TypeConverter = typeof(DbValueListConverter<string>), HasResetMenuItem = true)]
        public string GutterPartitionSeria { get; set; }

        public Type GutterPartitionSeriaTable
        {
            get { return typeof(DbScsGutterSupplement); }
        }

        public string GutterPartitionSeriaField
        {
            get { return "Series"; }
        }

        /// <summary>
        /// Accepts a supplement row only when it is a PARTITION; covers and other supplement kinds
        /// in the same table are rejected.
        /// </summary>
        public bool GutterPartitionSeriaFilter(DbScsGutterSupplement gutterCoverCanal)
        {
            if (gutterCoverCanal.CanalSupplement != ScsCanalSupplementEnum.PARTITION)
                return false;
            return true;
        }
    }
    /// <summary>
    /// Straight-section cover picked from the shared supplement table rather than DbScsGutterCover.
    /// </summary>
    [ItemSerializable]
    public class DbGcMsCover : DbGcMsPart
    {
        public DbGcMsCover()
        {
            Text = "Крышка";
        }

        public override string Category
        {
            get { return "Секция прямая"; }
        }

        [PropertyOrder(201)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [Galmeria.Reflection.Property(Text = "Серия крышки (Секция прямая)", Category = "Секция прямая", TypeConverter = typeof(DbValueListConverter<string>), HasResetMenuItem = true)]
        public string GutterCoverSeria { get; set; }

        public Type GutterCoverSeriaTable
        {
            get { return typeof(DbScsGutterSupplement); }
        }

        public string GutterCoverSeriaField
        {
            get { return "Series"; }
        }

        /// <summary>
        /// Both checks must pass: any non-cover row returns false, and so does a COVER whose
        /// CoverType is not STRIGHT.
        /// </summary>
        public bool GutterCoverSeriaFilter(DbScsGutterSupplement gutterCoverCanal)
        {
            if (gutterCoverCanal.CanalSupplement != ScsCanalSupplementEnum.COVER)
                return false;
            if (gutterCoverCanal.CoverType != ScsGcCoverType.STRIGHT)
                return false;
            return true;
        }
    }
}
