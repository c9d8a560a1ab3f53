/*
 * Stores a gutter fitting placed on a drawing: its fitting type, mounting system id, gutter label,
 * angle and arm size limits, all saved as Ugo properties. The mounting system is fetched from the
 * database by DbMsId on each access, and GetDbObjects asks the auto-linker for the parts matching
 * this fitting and its gutter. Those parts feed the specification (ChildReportObjects), the
 * property grid list and GenerateTitleName, which also sets DbId from the first part found. With
 * DbMsId at -1 there is no mounting system, so the part lists come back empty and the title holds
 * only the type prefix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Reflection;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Studio.Tree;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS
{
    [SpecTable(Text = "Лотки: Соединительные элементы", Category = "Оборудование системы кабельных каналов\\Лотки")]
    [UgoType(2053, Version = ScsGcFitting.version, IsDo = true, Text = "Фитинги лотков")]
    public class ScsGcFitting : AcadDbData, IFittingDataObject, IDontUseMeInSpecification, IContainerOwnerCategorized
    {
        /// <summary>
        /// Version number passed to the UgoType attribute.
        /// </summary>
        public const int version = 7;

        private double _angle = 0;

        [SpecField(Text = "Привязка к БД")]
        public DbScsGcFitting Db
        {
            get
            {
                return DbRef as DbScsGcFitting;
            }
        }

        /// <summary>
        /// Supplies the placeholder reference used when no database object is bound.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbScsGcFitting.EmptyObjRef;
        }


        #region Параметры монтажной системы и фитингов

        [UgoProperty]
        public ScsGutterFittingTypeEnum FittingType
        {
            get { return _fittingType; }
            set { _fittingType = value; }
        }
        /// <summary>
        /// New fittings start as horizontal bends until set otherwise.
        /// </summary>
        private ScsGutterFittingTypeEnum _fittingType = ScsGutterFittingTypeEnum.BEND;

        // Идентификатор БД монтажной системы
        [UgoProperty]
        public int DbMsId
        {
            get { return _dbMsId; }
            set { _dbMsId = value; }
        }
        /// <summary>
        /// -1 means no mounting system; MountSystem returns null for it.
        /// </summary>
        private int _dbMsId = -1;

        // Защищенное свойство для отображения в ToolWindow
        [PropertyOrder(101)]
        [TypeConverter(typeof(DbIdConverter))]
        [Property(Text = "Монтажная система", Category = "1. Характеристики", ReadOnly = true)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public int DbMsIdProp
        {
            // Shares _dbMsId with DbMsId, so a change through the property grid is the same stored
            // value.
            get { return _dbMsId; }
            set { _dbMsId = value; }
        }

        [Property(Text = "Список частей", Category = "2. Комплектация", ReadOnly = true)]
        public List<IDbSpecificationObject> DbObjectsPrp
        {
            get
            {
                // Guarded because GetDbObjects dereferences the mounting system without a null
                // check.
                var ms = MountSystem;
                if (ms == null)
                    return new List<IDbSpecificationObject>();

                // LinkToDb runs on this fetched instance, while GetDbObjects below fetches the
                // mounting system again through MountSystem.
                ms.LinkToDb();
                return GetDbObjects(FittingType);
            }
        }

        /// <summary>
        /// Builds the caption from a type prefix, then "&lt;system name&gt;-&lt;gutter label&gt; "
        /// and the parts with their counts. Example: a bend in system MS1, label A, with parts P1
        /// count 2 and P2 count 4 yields the bend prefix followed by "MS1-A P1 [2]шт, P2 [4]шт".
        /// Fitting types outside the switch get no prefix.
        /// </summary>
        public void GenerateTitleName()
        {
            var name = string.Empty;
            switch (FittingType)
            {
                case ScsGutterFittingTypeEnum.BEND:
                    name = "Угол горизонтальный: ";
                    break;
                case ScsGutterFittingTypeEnum.VERTICAL_BEND_INNER:
                    name = "Угол внутренний верт.: ";
                    break;
                case ScsGutterFittingTypeEnum.TRIPLE:
                    name = "Тройник: ";
                    break;
                case ScsGutterFittingTypeEnum.CROSS:
                    name = "Крестовина: ";
                    break;
                case ScsGutterFittingTypeEnum.VERTICAL_BEND_OUTER:
                    name = "Угол внешний верт.: ";
                    break;
                case ScsGutterFittingTypeEnum.CORK:
                    name = "Заглушка: ";
                    break;
                case ScsGutterFittingTypeEnum.HORIZONTAL_PASSAGE:
                    name = "Горизонтальный переход: ";
                    break;
                case ScsGutterFittingTypeEnum.VERTICAL_PASSAGE:
                    name = "Вертикальный переход: ";
                    break;
                case ScsGutterFittingTypeEnum.VERTICAL_BENT_UNIVERSE:
                    name = "Угол верт. универсальный: ";
                    break;
            }
            // DbId is reset first, so it stays -1 when there is no mounting system or no part
            // implements IRefToDb.
            DbId = -1;
            if (MountSystem != null)
            {
                name += String.Format("{0}-{1} ", MountSystem.DbName, GutterLabel);
                var first = true;
                foreach (var obj in GetDbObjects(FittingType))
                {
                    var refToDb = obj as IRefToDb;
                    if (refToDb != null)
                    {
                        // Only the first IRefToDb part sets DbId; later parts are appended after a
                        // comma separator.
                        if (first)
                        {
                            name += String.Format("{0} [{1}]шт", refToDb.RefToDb.DbName, obj.SpecCount);
                            DbId = refToDb.RefToDb.DbId;
                        }
                        else
                            name += String.Format(", {0} [{1}]шт", refToDb.RefToDb.DbName, obj.SpecCount);
                        first = false;

                    }
                }
            }

            TitleName = name;
        }

        public Type DbMsIdPropType
        {
            get { return typeof(DbGcMountSystem); }
        }

        /// <summary>
        /// Доступ к объекту БД монтажной системы
        /// </summary>
        public DbGcMountSystem MountSystem
        {
            get
            {
                // Each read below runs a new database lookup, so repeated uses of MountSystem
                // query the proxy each time.
                if (DbMsId == -1)
                    return null;

                var dbObj = Acad.ToolwareModule.DatabaseProxy.GetDataObject(typeof(DbGcMountSystem), DbMsId);
                if (dbObj != null)
                    return dbObj.Object as DbGcMountSystem;
                return null;
            }
        }
        #endregion

        #region Угол

        [UgoProperty]
        public double Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }

        #endregion

        #region Параметры лотка

        // Уровень в монтажной системе
        [UgoProperty(DefValue = "A")]
        public string GutterLabel
        {
            get { return _gutterLabel; }
            set { _gutterLabel = value; }
        }
        /// <summary>
        /// Label of the gutter level inside the mounting system; both part lookups and the category
        /// use it as the key into GetGutter.
        /// </summary>
        private string _gutterLabel = "A";

        // Максимальная ширина лотка
        [UgoProperty]
        public double MaxW
        {
            get { return _maxW; }
            set { _maxW = value; }
        }
        /// <summary>
        /// The four size limits default to -1, which is kept as-is when copied through ArmsSizes.
        /// </summary>
        private double _maxW = -1;

        // Максимальная глубина лотка
        [UgoProperty]
        public double MaxD
        {
            get { return _maxD; }
            set { _maxD = value; }
        }
        private double _maxD = -1;

        // Минимальная ширина лотка
        [UgoProperty]
        public double MinW
        {
            get { return _minW; }
            set { _minW = value; }
        }
        private double _minW = -1;

        // Минимальная глубина лотка
        [UgoProperty]
        public double MinD
        {
            get { return _minD; }
            set { _minD = value; }
        }
        private double _minD = -1;

        public FittingArmSizes ArmsSizes
        {
            get
            {
                // The getter builds a new object each time, so changing its fields does not reach
                // the fitting until it is assigned back.
                return new FittingArmSizes
                {
                    MaxW = MaxW,
                    MaxD = MaxD,
                    MinW = MinW,
                    MinD = MinD
                };
            }
            set
            {
                // Assigning null is ignored and keeps the current sizes.
                if (value == null)
                    return;

                MaxW = value.MaxW;
                MaxD = value.MaxD;
                MinW = value.MinW;
                MinD = value.MinD;
            }
        }

        #endregion

        public override List<IDbSpecificationObject> ChildReportObjects
        {
            get
            {
                var retList = new List<IDbSpecificationObject>();
                // Without a mounting system the specification gets an empty list.
                if (MountSystem == null)
                    return retList;

                retList.AddRange(GetDbObjects(FittingType));
                return retList;
            }
        }

        /// <summary>
        /// The fittingType argument is not read; the auto-linker receives the fitting itself, so
        /// the stored FittingType is what counts. Callers must ensure MountSystem is not null.
        /// </summary>
        private List<IDbSpecificationObject> GetDbObjects(ScsGutterFittingTypeEnum fittingType)
        {
            var dbObjects = new List<IDbSpecificationObject>();
            var ms = MountSystem;
            // If the system has no gutter for this label, the result is empty and the auto-linker
            // is not called.
            var gutter = ms.GetGutter(GutterLabel);
            if (gutter != null)
                dbObjects.AddRange(ScsWireCommonModule.GcAutoLinker.GetFittingDbObjects(this, ms));
            return dbObjects;
        }

        public override System.Enum Image
        {
            get
            {
                switch (FittingType)
                {
                    case ScsGutterFittingTypeEnum.BEND:
                        return Galmeria.ObjectLib.WireCommon.Images.AnglePlain;
                    case ScsGutterFittingTypeEnum.VERTICAL_BEND_INNER:
                        return Galmeria.ObjectLib.WireCommon.Images.AngleVertical;
                    case ScsGutterFittingTypeEnum.VERTICAL_BEND_OUTER:
                        return Galmeria.ObjectLib.WireCommon.Images.AngleVerticalRotated;
                    case ScsGutterFittingTypeEnum.TRIPLE:
                        return Galmeria.ObjectLib.WireCommon.Images.Triple;
                    case ScsGutterFittingTypeEnum.CROSS:
                        return Galmeria.ObjectLib.WireCommon.Images.Cross;
                    // Types without their own image, such as corks and passages, show the triple
                    // icon.
                    default:
                        return Galmeria.ObjectLib.WireCommon.Images.Triple;
                }
            }
        }

        /// <summary>
        /// Не использовать в не-дынамических блоках на чертеже
        /// </summary>
        public bool DontUseMe
        {
            get
            {
                // True only once the fitting has a drawing entity id; assignments through the
                // setter are ignored.
                if (AcId.IsNull)
                    return false;

                return true;
            }
            set
            {
            }
        }

        public override string ToString()
        {
            // The text is the bound database object's name and the specification count, e.g. "P1
            // [2шт.]".
            return String.Format("{0} [{1}шт.]", Db.DbName, SpecCount);
        }

        #region IContainerOwnerCategorized Members

        string IContainerOwnerCategorized.Category
        {
            get
            {
                // Falls back to an empty category when either the mounting system or the gutter
                // for this label is missing.
                var ms = MountSystem;
                if (ms == null)
                    return string.Empty;
                var gutter = ms.GetGutter(GutterLabel);
                if (gutter == null)
                    return string.Empty;

                return gutter.LevelName;
            }
        }

        #endregion
    }
}
