/*
 * Describes one cable channel fitting as a specification row, keeping its fitting type, the id of
 * its mount system and four arm size limits. MountSystem turns DbMsId into a DbCcMountSystem
 * record through the database proxy. ChildReportObjects hands this fitting and that record to
 * CcAutoLinker, which supplies the fitting's child rows. ArmsSizes reads and writes the four
 * limits as one FittingArmSizes value. DontUseMe depends only on whether the fitting has an AcId.
 */
using System;

using Galmeria.Data.UI;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using System.ComponentModel;
using System.Drawing.Design;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS
{
    [UgoType(2063, Version = version, IsDo = true, Text = "Фитинги кабельных каналов")]
    [SpecTable(Text = "Кабельные каналы: Соединительные элементы",
        Category = @"Оборудование системы кабельных каналов\Кабельные каналы")]
    /// <summary>
    /// A fitting of a cable channel run (corner, tee, cork, joint) bound to its catalogue record; CcAutoLinker
    /// places it and picks the record from the channel's mount system (the counterpart of ScsTubeFitting).
    /// </summary>
    public class ScsCableFitting : AcadDbData, IFittingDataObject, IDontUseMeInSpecification
    {
        #region version

        /// <summary>
        /// The UgoType attribute on the class reads this constant as its Version.
        /// </summary>
        public const int version = 5;

        #endregion

        private ScsCableFittingTypeEnum _fittingType = ScsCableFittingTypeEnum.PLAIN_ANGLE;

        /// <summary>
        /// -1 means no mount system: MountSystem then returns null, and ChildReportObjects returns
        /// an empty list.
        /// </summary>
        private int _dbMsId = -1;
        /// <summary>
        /// All four arm limits start at -1 until the setters or ArmsSizes set them.
        /// </summary>
        private double _maxW = -1;
        private double _maxD = -1;

        private double _minW = -1;
        
        private double _minD = -1;

        #region Db

        /// <summary>
        /// Ссылка на привязку к оборудованию в базе
        /// </summary>
        [SpecField(Text = "Привязка к БД")]
        public DbScsCableFitting Db
        {
            get { return DbRef as DbScsCableFitting; }
        }

        protected override IDbObject EmptyDbRef()
        {
            return DbScsCableFitting.EmptyObjRef;
        }

        [UgoProperty]
        public ScsCableFittingTypeEnum FittingType
        {
            get { return _fittingType; }
            set { _fittingType = value; }
        }

        [UgoProperty]
        public int DbMsId
        {
            get { return _dbMsId; }
            set { _dbMsId = value; }
        }

        /// <summary>
        /// Shown read-only in the property grid, with the DbIdConverter and DbIdEditor. It shares
        /// _dbMsId with DbMsId, so the two always hold the same value.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [PropertyOrder(101)]
        [TypeConverter(typeof(DbIdConverter))]
        [Editor(typeof (DbIdEditor), typeof (UITypeEditor))]
        [Property(Text = "Монтажная система", Category = "1. Характеристики", ReadOnly = true )]
        public int DbMsIdProp
        {
            get { return _dbMsId; }
            set
            {
                _dbMsId = value;
            }
        }

        /// <summary>
        /// Names the record type that DbMsIdProp refers to, as DbIdType does for DbId in
        /// AcadDbData.
        /// </summary>
        public Type DbMsIdPropType
        {
            get
            {
                return typeof(DbCcMountSystem);
            }
        }

        public DbCcMountSystem MountSystem
        {
            get
            {
                if (DbMsId == -1)
                {
                    return null;
                }


                // Nothing is cached, so the record is looked up on every read. ChildReportObjects
                // reads it twice: once to test it and once more inside GetDbObjects.
                var monSys = ToolwareModule.DatabaseProxy.GetDataObject(typeof (DbCcMountSystem), DbMsId);
                // Null when the lookup finds nothing or the found object is not a DbCcMountSystem.
                return monSys != null ? monSys.Object as DbCcMountSystem : null;

            }
        }

        /// <summary>
        /// Максимальная ширина плеча
        /// </summary>
        [UgoProperty]
        public double MaxW
        {
            get { return _maxW; }
            set { _maxW = value;}
        }

        [UgoProperty]
        public double MaxD
        {
            get { return _maxD; }
            set { _maxD = value;}
        }

        [UgoProperty]
        public double MinW
        {
            get { return _minW; }
            set { _minW = value;}
        }

        [UgoProperty]
        public double MinD
        {
            get { return _minD; }
            set { _minD = value;}

        }
        public FittingArmSizes ArmsSizes
        {
            get
            {
                // Each read builds a new FittingArmSizes, so changing the returned object does not
                // change this fitting. To change the limits, assign the object back.
                return new FittingArmSizes()
                           {
                               MaxW = MaxW,
                               MaxD = MaxD,
                               MinW = MinW,
                               MinD = MinD
                           };
            }

            set
            {
                // A null value leaves all four limits as they were.
                if (value == null)
                {
                    return;
                }
                MaxW = value.MaxW;
                MaxD = value.MaxD;
                MinW = value.MinW;
                MinD = value.MinD;
            }
        }

        public override System.Collections.Generic.List<IDbSpecificationObject> ChildReportObjects
        {
            get
            {
                var retList = new System.Collections.Generic.List<IDbSpecificationObject>();
                // Without a resolved mount system there is nothing to look up, so the fitting adds
                // no child rows.
                if (MountSystem == null)
                {
                    return retList;
                }

                retList.AddRange(GetDbObjects(FittingType));

                return retList;
            }
        }

        private System.Collections.Generic.List<IDbSpecificationObject>
            GetDbObjects(ScsCableFittingTypeEnum fittingType)
        {
            // The rows come from CcAutoLinker, which receives this fitting and its mount system.
            // MountSystem is read again for this call.
            return ScsWireCommonModule.CcAutoLinker.GetFittingDbObjects(this, MountSystem);
        }

        /// <summary>
        /// Corners show the corner icons, a cork the cork icon; tees, joints and others the tee icon.
        /// </summary>
        public override Enum Image
        {
            get
            {
                switch (FittingType)
                {
                    case ScsCableFittingTypeEnum.PLAIN_ANGLE:
                        return ObjectLib.WireCommon.Images.AnglePlain;
                    case ScsCableFittingTypeEnum.INSIDE_ANGLE:
                        return ObjectLib.WireCommon.Images.AngleInside;
                    case ScsCableFittingTypeEnum.OUTSIDE_ANGLE:
                        return ObjectLib.WireCommon.Images.AngleOutSide;
                    case ScsCableFittingTypeEnum.CORK:
                        return ObjectLib.WireCommon.Images.CcCork;
                    default:
                        return ObjectLib.WireCommon.Images.Triple;
                }
            }
        }

        #endregion Db

        public bool DontUseMe
        {
            get
            {
                // A fitting with a null AcId returns false; any other fitting returns true.
                if (AcId.IsNull)
                {
                    return false;
                }
                return true;
            }
            // Assignments are ignored, so the value follows AcId alone.
            set
            {
            }
        }
    }

}
