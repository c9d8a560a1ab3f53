/*
 * Describes a catalogue record for a cable canal supplement that is either a cover or a partition,
 * and converts such records into separate cover and partition types. The CanalSupplement value
 * picks which dimensions apply, extends the Category path and decides the target type in
 * ConvertToNewUnit. DbСcCoverAndPartitionConverter is attached by the DbConverter attribute. It
 * walks every stored record of this type and writes each converted object into the table of its
 * new type, copying its property-grid image with it. It then empties the old table.
 */
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using System;
using System.IO;

namespace Galmeria.SCS.DbObjects
{
    [DataType(Name = "ScsCableCanalSupplement", Text = "Короба (крышки, перегородки)", Category = @"Кабеленесущие системы\Короба", Visible = false)]
    [DbConverter(typeof(DbСcCoverAndPartitionConverter))]
    public class DbScsCableCanalSupplement : DbAcadDbData, INotSpecExtraEquipment
    {
        /// <summary>
        /// Shared by all instances: the last object passed to SetEmptyObject, exposed through
        /// EmptyObjRef.
        /// </summary>
        private static IDbObject _dbEmptyRef;
        public override Type ObjectType() { return typeof(ScsCableCanalSupplement); }
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }
        public static IDbObject EmptyObjRef { get { return _dbEmptyRef; } }

        private ScsCanalSupplementEnum _canalSupplement;
        [DataFieldPrimitive(Text = "Тип элемента", Category = @"2. Технические данные", DefaultValue = ScsCanalSupplementEnum.COVER)]
        [PropertyOrder(200)]
        public ScsCanalSupplementEnum CanalSupplement
        {
            get { return _canalSupplement; }
            // Category is computed from this value, so changes go through SetCategoryChangedValue
            // rather than a plain assignment.
            set { SetCategoryChangedValue(ref _canalSupplement, value); }
        }
        /// <summary>
        /// Integer view of CanalSupplement; setting it casts the number straight to the enum, so an
        /// out-of-range integer is stored as is and Category then falls to its default branch.
        /// </summary>
        public int CanalSupplementDbEnum
        {
            get { return (int)CanalSupplement; }
            set { CanalSupplement = (ScsCanalSupplementEnum)value; }
        }

        private string _mass = string.Empty;
        [DataFieldPrimitive(Text = "Масса", Category = @"2. Технические данные")]
        [PropertyOrder(202)]
        public override string Mass
        {
            get { return _mass; }
            set { _mass = value; }
        }

        [DynamicPropertyFilter("CanalSupplement", "1")]
        [DataFieldPrimitive(Text = "Высота перегородки, мм", Category = @"3. Габариты")]
        [PropertyOrder(401)]
        public double PartitionHeight { get; set; }

        /// <summary>
        /// Backing store for CoverLength, starting at 1.
        /// </summary>
        private double _coverLength = 1;
        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = "Ширина крышки, мм", Category = @"3. Габариты")]
        [DynamicPropertyFilter("CanalSupplement", "0")]
        public double CoverWidth { get; set; }

        [DataFieldPrimitive(Text = "Длина крышки, мм", Category = @"3. Габариты")]
        [DynamicPropertyFilter("CanalSupplement", "0")]
        [PropertyOrder(402)]
        public double CoverLength
        {
            get { return _coverLength; }
            // Values that are not above zero are replaced by 1, so setting 0, -5 or NaN all leave
            // CoverLength at 1 and the length stays positive.
            set
            {
                if (value > 0)
                {
                    _coverLength = value;
                }
                else
                {
                    _coverLength = 1;
                }
            }
        }

        public override string Category
        {
            get
            {
                // Appends a subfolder to the base category, e.g. a cover lands under base +
                // \Крышки, while any other enum value keeps the base path.
                switch (CanalSupplement)
                {
                    case ScsCanalSupplementEnum.COVER:
                        return base.Category + @"\Крышки";
                    case ScsCanalSupplementEnum.PARTITION:
                        return base.Category + @"\Перегородки";
                    default:
                        return base.Category;
                }
            }
        }

        public override string ToString()
        {
            return DbName;
        }

        /// <summary>
        /// Builds a cover or partition object carrying this record's shared data, one item per box
        /// and its mass. Any other supplement type returns null, and the converter then adds
        /// nothing for that record.
        /// </summary>
        internal object ConvertToNewUnit()
        {
            switch (CanalSupplement)
            {
                case ScsCanalSupplementEnum.PARTITION:
                    var newPartitionObject = new DbCableCanalPartition();
                    newPartitionObject.SetDbDataFrom(this);
                    newPartitionObject.CountPerBox = 1;
                    newPartitionObject.Height = PartitionHeight;
                    // A partition keeps only its height, and its length is set to zero.
                    newPartitionObject.Length = 0;
                    newPartitionObject.Mass = Mass;
                    return newPartitionObject;
                case ScsCanalSupplementEnum.COVER:
                    var newCoverObject = new DbCableCanalCover();
                    newCoverObject.SetDbDataFrom(this);
                    newCoverObject.CountPerBox = 1;
                    newCoverObject.CoverWidth = CoverWidth;
                    newCoverObject.CoverLength = CoverLength;
                    newCoverObject.Mass = Mass;
                    return newCoverObject;
                default:
                    return null;
            }
        }
    }

    public class DbСcCoverAndPartitionConverter : IDbConverter
    {
        #region Implementation of IDbConverter

        public void Convert(IDataTypedSource dataTypedSource)
        {
            // Target tables are looked up lazily, only once the first object of that kind appears.
            IDataTypedSource covers = null, partitions = null;
            foreach (IDataObject oldObj in dataTypedSource.DataObjects)
            {
                var old = oldObj.Object as DbScsCableCanalSupplement;
                if (old != null)
                {
                    var newObj = old.ConvertToNewUnit();
                    if (newObj is DbCableCanalCover)
                    {
                        if (covers == null)
                        {
                            covers = dataTypedSource.DataSource.DataTypedSources[typeof(DbCableCanalCover)];
                        }
                        var newHDataObject = covers.AddNewDataObject();
                        newHDataObject.SaveObject(newObj);
                        // The image is copied only when the source exists and the target does not,
                        // so an existing image of the new object is never overwritten.
                        if (File.Exists(oldObj.PropertyGridImagePath) && !File.Exists(newHDataObject.PropertyGridImagePath))
                        {
                            File.Copy(oldObj.PropertyGridImagePath, newHDataObject.PropertyGridImagePath);
                        }
                    }
                    if (newObj is DbCableCanalPartition)
                    {
                        if (partitions == null)
                        {
                            partitions = dataTypedSource.DataSource.DataTypedSources[typeof(DbCableCanalPartition)];
                        }
                        var newHDataObject = partitions.AddNewDataObject();
                        newHDataObject.SaveObject(newObj);
                        if (File.Exists(oldObj.PropertyGridImagePath) && !File.Exists(newHDataObject.PropertyGridImagePath))
                        {
                            File.Copy(oldObj.PropertyGridImagePath, newHDataObject.PropertyGridImagePath);
                        }
                    }
                }
            }
            // Clearing happens after the loop, so every old record is dropped from the old table,
            // including records that converted to null.
            dataTypedSource.Clear();
        }

        public int PriorityLevel { get { return 0; } }

        #endregion
    }
}
