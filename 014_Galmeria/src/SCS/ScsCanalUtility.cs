/*
 * Stores a canal's type, a database binding id and a safety coefficient, marked Obsolete. DbIdType
 * picks the database supplement type that the id refers to. GetSpecObject builds the matching
 * supplement, loads it by that id, and sets its count from SafeCoef. The IStructureCompose answers
 * forbid adding objects but allow removing and moving.
 */
using System;
using System.ComponentModel;
using Galmeria.Acad;
using System.Xml.Serialization;
using System.Drawing;
using Galmeria.Reflection;
using Galmeria.Data.UI;
using Galmeria.SCS.DbObjects;
using Galmeria.ObjectLib.WireCommon;

namespace Galmeria.SCS
{
    [UgoType(UgoTypes.CanalUtility, Text = "ScsCanalUtility", Version = version, IsDo = true)]
    [Obsolete]
    public class ScsCanalUtility : AcadData, IStructureCompose
    {
        /// <summary>
        /// Passed to the UgoType attribute as the type's version.
        /// </summary>
        public const int version = 3;

        #region Data objects
        /// <summary>
        /// -1 means no database binding; GetSpecObject returns null for any id of 0 or below.
        /// </summary>
        int _dbId =-1 ;

        [UgoProperty]
        public int DbIdProp
        {
            get { return _dbId; }
            set { _dbId = value; }
        }

        [Property( Category = CommonCategories.Characteristic, Text = "Привязка к БД")]
        [PropPageButton(Text = "Привязка к БД", HandlerType = typeof(DbIdEditorButtonHandler), Icon = Galmeria.Data.Images.dbs)]
        [TypeConverter(typeof(DbIdConverter))]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyOrder(101)]
        public int DbId
        {
            get
            {
                return DbIdProp;
            }
            set
            {
                DbIdProp = value;
            }
        }
        public Galmeria.Data.IDataObject DbIdDataObjectSelector()
        {
            return null;
        }

        /// <summary>
        /// CABLE gives DbScsCableCanalSupplement, GUTTER gives DbScsGutterSupplement, and every
        /// other canal type gives null.
        /// </summary>
        public Type DbIdType
        {
            get
            {
                switch (CanalType)
                {
                    case ScsCanalTypeEnum.CABLE:
                        return typeof(DbScsCableCanalSupplement);
                    case ScsCanalTypeEnum.GUTTER:
                        return typeof(DbScsGutterSupplement);
                }
                return null;
            }
        }
        #endregion 
        #region Properties to study
        ScsCanalTypeEnum _canalType;
        [UgoProperty]
        public ScsCanalTypeEnum CanalType
        {
            get
            {
                return _canalType;
            }
            set
            {
                _canalType = value;
            }
        }

        [Property( Category = CommonCategories.Characteristic,  Text = "Коэффициент запаса")]
        [UgoProperty(DefValue=1.0)]
        public double SafeCoef
        {
            get
            {
                return _safeCoef;
            }
            set
            {
                // Negative values are ignored and the old value stays, so setting -0.5 leaves 1.0;
                // zero is accepted.
                if (value < 0)
                    return;
                _safeCoef = value;
            }
        }
        /// <summary>
        /// Same value as the DefValue given on the UgoProperty above.
        /// </summary>
        double _safeCoef = 1.0;

        #region Interface IStructureCompose implementation
        bool IStructureCompose.IsCanAddToObj
        {
            get
            {
                return false;
            }
        }
        bool IStructureCompose.IsCanRemoveObj
        {
            get
            {
                return true;
            }
        }
        bool IStructureCompose.IsCanUpObj
        {
            get
            {
                return true;
            }
        }
        bool IStructureCompose.IsCanDownObj
        {
            get
            {
                return true;
            }
        }
        #endregion
        #endregion
        public override Enum Image
        {
            get
            {
                return Acad.Images.Marker;
            }
        }
        public override string ToString()
        {
            return TitleName;
        }
        #region IDbSpecificationObject Members

        /// <summary>
        /// NONE and TUBE return null without loading anything. CABLE and GUTTER create the
        /// supplement, assign DbId, call Load and set SpecCount to SafeCoef. They return it only
        /// when DbId is above zero, so Load runs even for an unbound id. Unlisted types also return
        /// null.
        /// </summary>
        internal IDbSpecificationObject GetSpecObject()
        {
            switch (CanalType)
            {
                case ScsCanalTypeEnum.NONE:
                case ScsCanalTypeEnum.TUBE:
                    return null;
                case ScsCanalTypeEnum.CABLE:
                    ScsCableCanalSupplement cableCanalSupplement = new ScsCableCanalSupplement();
                    cableCanalSupplement.DbId = DbId;
                    cableCanalSupplement.Load();
                    cableCanalSupplement.SpecCount = SafeCoef;
                    // With DbId at its default of -1 the loaded supplement is discarded and
                    // control reaches the final return null.
                    if (DbId > 0)
                        return cableCanalSupplement;
                    break;
                case ScsCanalTypeEnum.GUTTER:
                    ScsGutterSupplement gutterSupplement = new ScsGutterSupplement();
                    gutterSupplement.DbId = DbId;
                    gutterSupplement.Load();
                    gutterSupplement.SpecCount = SafeCoef;
                    if (DbId > 0)
                        return gutterSupplement;
                    break;
            }
            return null;
        }
        #endregion
    }
}
