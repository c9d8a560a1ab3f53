/*
 * Configuration of a wall-mounted cable canal route that links a canal catalog item, its fittings
 * and a mount child, and converts a route length into specification items. OnCreateInDb adds a
 * DbCcMsMount child, which Mount, PostDistance and the post count later read. LinkToDb and the
 * menu command both hand the object to CcDbAdaptorService.LinkToDbCc. GetDbObjects and
 * GetPartitionDbObjects read CanalFittings without a null check, so it must be set before a
 * specification is built. The repeated Seria, Table, Field and Filter members each pair the
 * canal's series with a lookup table, a field name and a fitting-type predicate for one fitting
 * kind.
 */
namespace Galmeria.SCS
{
    using System;
    using System.Collections.Generic;
    using Acad;
    using Controls.UI;
    using Galmeria.Reflection;
    using Data;
    using DbObjects;
    using ObjectLib.WireCommon;
    using Studio;
    using Studio.Forms;
    using Studio.Reflection;
    using Studio.Tree;
    using Utils;

    /// <summary>
    /// Кабельная конструкция присоединяемых трасс кабельных каналов
    /// </summary>
    [DataType(Text = "Конфигурации трасс настенных коробов",
        Category = @"Кабеленесущие системы\Конфигурации КНС")]
    [ItemSerializable]
    public class DbCcMountSystem : DbCanalMountSystem
    {
        /// <summary>
        /// Null until a canal is set; while it is null, GetDbObjects returns an empty list and
        /// every series property returns an empty string.
        /// </summary>
        private DbScsCabelCanal _cableCanal;

        public override void SetCanal(object canal)
        {
            // An argument that is not a DbScsCabelCanal becomes null through 'as', so the canal is
            // cleared rather than an exception thrown.
            CableCanal = canal as DbScsCabelCanal;
        }


        public override void OnCreateInDb()
        {
            // The mount child created here is the one Mount later finds with GetChild, so
            // PostDistance and the post count depend on it.
            var cableMs = new DbCcMsMount {};

            Children.Add(cableMs);
        }

        /// <summary>
        /// Команды
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var menuItems = new List<ContextMenuCommandItem>();
            // Base items come first, so the inherited pick command appears before the check
            // command.
            menuItems.AddRange(base.GetMenuItems(isReadOnly));

            if (!isReadOnly)
            {
                var button = new ContextMenuCommandItem
                {
                    Text = "Проверить подбор соединительных элементов",
                };
                button.Image = ObjectLib.WireCommon.Images.ChooseButton;
                button.ClickDelegate = new MenuItemClickDelegate(LinkItemClick);
                menuItems.Add(button);
            }
            
            return menuItems;
        }

        /// <summary>
        /// This separate private handler hides the base class's handler of the same name; it runs
        /// the link step and then shows the fittings.
        /// </summary>
        private void LinkItemClick(MenuItemClickEventArgs eventArgs) {
            // Linking runs first, and then CanalFittings is shown in a modal form with no toolbar
            // and no cancel button.
            ScsWireCommonModule.CcDbAdaptorService.LinkToDbCc(this);
            
            var userForm = new UppForm();
            userForm.Text = "Проверка подбора соединительных элементов";
            userForm.Upp.ShowToolStrip = false;
            userForm.ShowCancelButton = false;
            userForm.SelectObject(CanalFittings);
            userForm.ShowDialog();
        }

        /// <summary>
        /// Fittings for this canal (cover, partition, joint), read by both specification methods.
        /// </summary>
        public CableCanalFittings CanalFittings { get; set; }

        [DataFieldParent(Text = "Короб", Category = "2. Короб")]
        [PropertyOrder(102)]
        [Property(Text = "Короб:", Category = "2. Короб", EditorType = typeof(DbEditorExistObject))]
        public virtual DbScsCabelCanal CableCanal
        {
            get { return _cableCanal; }
            set { _cableCanal = value; }
        }

        /// <summary>
        /// Defaults to one partition; because it is a double, it multiplies the length directly in
        /// GetDbObjects.
        /// </summary>
        private double _count = 1;
        [DataFieldPrimitive(Text = "Кол-во перегородок", Category = "2. Короб")]
        [PropertyOrder(103)]
        [Property(Text = "Кол-во перегородок", Category = "2. Короб")]
        public double PartitionCount
        {
            get { return _count; }
            set { _count = value; }
        }
        

        public DbCcMsMount Mount
        {
            get
            {
                // The child is looked up on every read rather than cached.
                return GetChild<DbCcMsMount>();
            }
        }

        public override void LinkToDb() {
            ScsWireCommonModule.CcDbAdaptorService.LinkToDbCc(this);
        }

        public override List<IDbSpecificationObject> GetDbObjects(double length)
        {
            
            // Builds the list in order: the canal by length, its cover, partitions, joints per
            // segment, and posts per spacing.
            var result = new List<IDbSpecificationObject>();
            // Without a canal nothing at all is specified, not even the fittings.
            if(CableCanal == null) return result;
            var spec = new SpecCableCanalRefToDb {DbId = CableCanal.DbId, SpecCount = length};
            result.Add(spec);
            // The cover is skipped when CoverInKit shows that the canal already includes one.
            if(CanalFittings.DbCover != null && !CableCanal.CoverInKit) {
                var spec2 = new ScsCableCanalCover {DbId = CanalFittings.DbCover.DbId, SpecCount = length };
                result.Add(spec2);
            }
            if (CanalFittings.DbPartition != null && PartitionCount > 0)
            {
                // Example: 2 partitions over a length of 10 give a count of 20.
                var spec2 = new ScsCableCanalPartition { DbId = CanalFittings.DbPartition.DbId, SpecCount = PartitionCount*length };
                result.Add(spec2);
            }
           

            // A zero or negative segment length skips joints and also avoids dividing by zero.
            if (CableCanal.SegLength > 0)
            {
                // Rounds up: a length of 10 with a segment length of 3 gives ceiling(3.33) = 4
                // joints.
                int jointCnt = (int) Math.Ceiling(length/CableCanal.SegLength);
                if (CanalFittings.DbJoint != null)
                {
                    var spec2 = new ScsCableFitting
                    {
                        FittingType = ScsCableFittingTypeEnum.JOINT,
                        DbId = CanalFittings.DbJoint.DbId,
                        SpecCount = jointCnt
                    };
                    result.Add(spec2);
                }
            }
            // Posts are counted only when the spacing is positive and the shared
            // AutomaticallyCalculatePost switch is on.
            if(Mount.PostDistance > 0 && AutomaticallyCalculatePost)
            {
                // Example: a length of 10 with a spacing of 0.6 gives ceiling(16.67) = 17
                // supports, passed with the mount to DbUtilityUnit.GetUtilities.
                int supportsCnt = (int) Math.Ceiling(length/Mount.PostDistance);
                result.AddRange(DbUtilityUnit.GetUtilities(Mount, supportsCnt));
            }
            return result;
        }

        public override List<IDbSpecificationObject> GetPartitionDbObjects(string key, double length)
        {
            // When a partition count is set, partitions are already counted in GetDbObjects, so
            // this defers to the base, which returns an empty list and keeps them from being
            // counted twice.
            if (PartitionCount > 0)
                return base.GetPartitionDbObjects(key, length);   
            var result = new List<IDbSpecificationObject>();
            // Otherwise the given length is used directly as the partition amount; the key
            // argument is not used.
            if (CanalFittings.DbPartition != null && length > 0)
            {
                var spec2 = new ScsCableCanalPartition { DbId = CanalFittings.DbPartition.DbId, SpecCount = length };
                result.Add(spec2);
            }
            return result;
        }

        /// <summary>
        /// Static, so one switch applies to all configurations at once; it is on by default.
        /// </summary>
        private static bool _automaticallyCalculatePost = true;
        public static bool AutomaticallyCalculatePost
        {
            get { return _automaticallyCalculatePost; }
            set { _automaticallyCalculatePost = value; }
        }

        /// <summary>
        /// Растояния до стойки
        /// </summary>
        public override double PostDistance
        {
            // Stored on the mount child rather than on this object.
            get { return Mount.PostDistance; }
            set { Mount.PostDistance = value; }
        }

        /// <summary>
        /// Not serialized; the value is read from the canal each time.
        /// </summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [PropertyOrder(200)]
        public string CcSeria
        {
            get
            {
                return CableCanal == null ? string.Empty : CableCanal.DbSeries;
            }
            // The setter discards its value, because the series always comes from CableCanal.
            set
            {
            }
        }

        /// <summary>
        /// Table and field used when looking up CcSeria.
        /// </summary>
        public Type CcSeriaTable { get { return typeof (DbScsCabelCanal); } }
        public string CcSeriaField { get { return "Series"; } }

        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [PropertyOrder(201)]
        public string PlainAngleSeria
        {
            get
            {
                return CableCanal == null ? string.Empty : CableCanal.DbSeries;
            }
        }

        /// <summary>
        /// Angle fittings are looked up by Series in the fitting table and then narrowed by
        /// PlainAngleSeriaFilter.
        /// </summary>
        public Type PlainAngleSeriaTable { get { return typeof (DbScsCableFitting); } }
        public string PlainAngleSeriaField { get { return "Series"; } }

        public bool PlainAngleSeriaFilter(DbScsCableFitting cablePlainAngle)
        {
            // Only plain-angle fittings pass; the filters below follow the same pattern, each for
            // its own fitting type.
            if (cablePlainAngle.FittingType != ScsCableFittingTypeEnum.PLAIN_ANGLE)
                return false;
            return true;
        }

        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [PropertyOrder(202)]
        public string InsideAngleSeria
        {
            get
            {
                return CableCanal == null ? string.Empty : CableCanal.DbSeries;
            }
        }

        public Type InsideAngleSeriaTable { get { return typeof (DbScsCableFitting); } }
        public string InsideAngleSeriaField { get { return "Series"; } }
        public bool InsideAngleSeriaFilter(DbScsCableFitting cableInsideAngle)
        {
            if (cableInsideAngle.FittingType != ScsCableFittingTypeEnum.INSIDE_ANGLE)
                return false;
            return true;
        }

        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [PropertyOrder(203)]
        public string OutsideAngleSeria
        {
            get
            {
                return CableCanal == null ? string.Empty : CableCanal.DbSeries;
            }
        }

        public Type OutsideAngleSeriaTable { get { return typeof (DbScsCableFitting); } }
        public string OutsideAngleSeriaField { get { return "Series"; } }
        public bool OutsideAngleSeriaFilter(DbScsCableFitting cableOutsideAngle)
        {
            if (cableOutsideAngle.FittingType != ScsCableFittingTypeEnum.OUTSIDE_ANGLE)
                return false;
            return true;
        }

        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [PropertyOrder(204)]
        public string TripleSeria
        {
            get
            {
                return CableCanal == null ? string.Empty : CableCanal.DbSeries;
            }
        }

        public Type TripleSeriaTable { get { return typeof (DbScsCableFitting); } }
        public string TripleSeriaField { get { return "Series"; } }
        public bool TripleSeriaFilter(DbScsCableFitting cableTriple)
        {
            if (cableTriple.FittingType != ScsCableFittingTypeEnum.TRIPLE)
                return false;
            return true;
        }

        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        [PropertyOrder(205)]
        public string CorkSeria
        {
            get
            {
                return CableCanal == null ? string.Empty : CableCanal.DbSeries;
            }
        }

        public Type CorkSeriaTable { get { return typeof (DbScsCableFitting); } }
        public string CorkSeriaField { get { return "Series"; } }
        public bool CorkSeriaFilter(DbScsCableFitting cableCork)
        {
            if (cableCork.FittingType != ScsCableFittingTypeEnum.CORK)
                return false;
            return true;
        }

        [PropertyOrder(206)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive, NotSerialize = true)]
        public string JointSeria
        {
            get
            {
                return CableCanal == null ? string.Empty : CableCanal.DbSeries;
            }
        }

        public Type JointSeriaTable { get { return typeof (DbScsCableFitting); } }
        public string JointSeriaField { get { return "Series"; } }
        public bool JointSeriaFilter(DbScsCableFitting cableJoint)
        {
            // Only joint fittings pass, which is the kind that GetDbObjects counts per segment.
            if (cableJoint.FittingType != ScsCableFittingTypeEnum.JOINT)
                return false;
            return true;
        }

        public override Enum Image
        {
            get { return Galmeria.ObjectLib.WireCommon.Images.CcMountSystem; }
        }
    }
}
