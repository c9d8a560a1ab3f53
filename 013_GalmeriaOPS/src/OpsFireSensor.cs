/*
 * Fire sensor model with a typed Db accessor, a fixed category name, and a reserve factor stored
 * as a static percentage that all sensors share.
 */
namespace Galmeria.OPS
{
    using Galmeria.Acad;
    using Galmeria.CAE;
    using Galmeria.Data;
    using Galmeria.OPS.DbObjects;
    using Galmeria.ObjectLib.WireCommon;
    using Galmeria.OPS.Reports;
    using Galmeria.OPS.Reports.SchemaReport;
    using Galmeria.Reflection;


    public class OpsFireSensor : OpsAnnunciator
    {
        public new DbOpsFireSensor Db
        {
            get { return DbRef as DbOpsFireSensor; }
        }

        public const int version = 18;

        private static double _zipStatic = 0;
        public static double ZipStatic
        {
            get
            {
                return _zipStatic;
            }
            set
            {
                _zipStatic = value;
            }
        }

        /// <summary>
        /// 备用系数
        /// </summary>
        [SpecField(Text = "Коэфициент запаса, %")]
        public double Zip
        {
            // Reads give a multiplier from the stored percentage: ZipStatic 10 gives 1.1. The
            // setter stores the raw value in the static field. Setting Zip to 10 on one sensor
            // therefore makes every sensor read 1.1.
            get { return 1 + ZipStatic / 100; }
            set
            {
                ZipStatic = value;
            }
        }

        public override string Category
        {
            get
            {
                return "Пожарные извещатели";
            }
        }
    }
}
