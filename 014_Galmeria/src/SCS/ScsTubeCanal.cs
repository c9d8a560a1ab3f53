/*
 * Describes a tube canal as a ScsCanal subtype: it reports a tube type and round shape, and takes
 * its display name and diameter from the linked DbTbMountSystem record.
 */
namespace Galmeria.SCS
{
    using Galmeria.Acad;
    using System;
    using Galmeria.Data;
    using Galmeria.CAE;
    using Galmeria.Studio.Tree;
    using Galmeria.Kit;
    using Galmeria.Reflection;
    using Galmeria.ObjectLib.WireCommon;

    [Serializable]
    [UgoType(UgoTypes.TUBE_PIPE, Text = "Труба (СКС)", Version = version, IsDo = true)]
    public class ScsTubeCanal : ScsCanal
    {
        #region fields
        public const int version = 18;
        private static double _fillCoef = 100.0;
        #endregion

        [SpecField(Text = "Привязка к БД")]
        public DbTbMountSystem Db
        {
            // Null when DbRef is not a DbTbMountSystem.
            get { return DbRef as DbTbMountSystem; }
        }
        protected override IDbObject EmptyDbRef()
        {
            return DbTbMountSystem.EmptyObjRef;
        }       

        public override GroomingMethodEnum DefaultGroomingMethod
        {
            get { return GroomingMethodEnum.NOT_SET; }
        }

        /// <summary>
        /// Static, so shared by every instance. The getter never returns less than 1 while the
        /// setter stores any value; e.g. setting 0.5 reads back as 1.
        /// </summary>
        public static double FillSaveCoef
        {
            get
            {
                if (_fillCoef < 1)
                {
                    return 1;
                }
                return _fillCoef;

            }
            set { _fillCoef = value; }
        }

        #region свойства

        [PropertyOrder(110)]
        [Property(Text = "Привязка к БД", Category = CommonCategories.Characteristic, ReadOnly = true)]
        public override string DbCanalName
        {
            get 
            {
                // With no tube record the name reads "Не задан"; with CanalCount 2 it becomes "2x"
                // followed by the record's name.
                if (Db.TubeCanal == null)
                {
                    return "Не задан";
                }
                if (CanalCount > 1)
                {
                    return CanalCount + "x" + Db.TubeCanal.DbName;
                }
                return Db.TubeCanal.DbName; 
            }
        }

        public override ScsCanalTypeEnum CanalType
        {
            get { return ScsCanalTypeEnum.TUBE; }
        }

        public override CanalShape CanalGeomShape
        {
            get { return CanalShape.CIRCLE; }
        }

        public override double CanalGeomD
        {
            // -1 signals a missing tube record instead of a diameter.
            get { if (Db.TubeCanal != null) { return Db.TubeCanal.ExternalDiameter; } return -1; }
        }
        #endregion

    }
}
