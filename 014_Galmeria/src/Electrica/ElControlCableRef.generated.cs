/*
 * Describes one control-cable row for the "Контрольные кабели" spec table, tied to an ElWire
 * database record by an integer id. GetDbId and EmptyDbRef override the base class hooks: they
 * supply the stored DbId and an empty wire reference, and Db casts the base DbRef to ElWire. The
 * quantity shown in the spec depends on the static MeasureUnit, which every instance shares. In
 * coil mode the length is rounded up to whole coils. SafeCoef is read fresh from the shared cable
 * info service on each get.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galmeria.Electrica
{
    [SpecTable(
    Text = "Контрольные кабели",
    Category = "Кабельные изделия")]
    public class ElControlCableRef : RefToDbObject, IDbSpecificationObject, IDbIdProvider
    {
        private int _dbId = 0;
        [SpecField(Text = "Привязка к БД")]
        public ElWire Db
        {
            get
            {
                return this.DbRef as ElWire; 
            }
         }
        /// <summary>
        /// DbIdType also reads this object's runtime type, so the empty reference decides which id
        /// type is reported.
        /// </summary>
        protected override IDbObject EmptyDbRef() { return ElWire.EmptyObjRef; }
        public int DbId
        {
            get { return _dbId; }
            set { _dbId = value; }
        }
        public Type DbIdType
        {
            get { return EmptyDbRef().GetType(); }
        }
        protected override int GetDbId() { return DbId; }

        public List<IDbSpecificationObject> ChildReportObjects
        {
            get
            {
                // A new empty list is built on every get, so the row has no child rows and
                // anything added to the result is lost.
                return new List<IDbSpecificationObject>();
            }
        }

        public bool IsSpec
        {
            get { return true; }
            // The setter ignores its value, so IsSpec stays true.
            set { }
        }
        [SpecField(Text = "Длина, м")]
        public double SpecCount
        {
            get;
            set;
        }
        [SpecField(Text = "Коэффициент запаса")]
        public double SafeCoef
        {
            get
            {
                double safety = ElGroupCable._cableInfoService.GetCableSafeCoefToSpec();
                // The service gives a percentage, and a negative value means no margin, giving 1.
                // For example, 15 gives 1 + 15/100 = 1.15.
                if (safety < 0)
                {
                    safety = 1;
                }
                else
                {
                    safety = 1d + safety / 100d;
                }
                return safety;
            }
        }
        
        [SpecField(Text = "Количество (By user select)")]
        public double SpecCountByUserSelect
        {
            get
            {
                switch (MeasureUnit)
                {
                    case SCS.CableMeasureUnit.METRE:
                        return this.SpecCount;
                    case SCS.CableMeasureUnit.COIL:
                        if (this.Db.CountPerBox <= 0) // Протекция, если кол-во штук в катушке не больше нуля, то возвращаем исходную длину.
                            return this.SpecCount;
                        // For example, SpecCount 250 with CountPerBox 100 gives Ceiling(2.5) = 3
                        // coils, so 300 is returned.
                        double calculateToBox = Math.Ceiling(this.SpecCount / this.Db.CountPerBox);
                        return calculateToBox * this.Db.CountPerBox;
                    default:
                        // Any MeasureUnit other than METRE or COIL throws here.
                        throw new ArgumentOutOfRangeException();
                         
                }    
            }

        }
        /// <summary>
        /// Because this field is static, setting MeasureUnit changes SpecCountByUserSelect for
        /// every instance at once.
        /// </summary>
        private static SCS.CableMeasureUnit _measureUnit;
        public static SCS.CableMeasureUnit MeasureUnit
        {
            get { return _measureUnit; }
            set { _measureUnit = value; }
        }
        [SpecField(Text = "Единица измерения (By user select)")]
        public string SpecCountMeasure
        {
            get
            {
                // The unit text stays fixed whatever MeasureUnit is selected.
                return "м";
            }
        }
    }
}
