/*
 * Cable-duct cap drawing object. It stores two database ids, one for the fitting record and one
 * for the mounting system, where -1 means unset, and it takes part in specifications. Its tooltip
 * is its title followed by the titles of its child cable fittings, and it is rewritten on each
 * save. Selecting its database record is limited to cork-type fittings. Its specification children
 * are gathered from its child cable fittings, and its default layer is the ScsFitting layer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;
using Galmeria.CAE;
using Images = Galmeria.ObjectLib.WireCommon.Images;


namespace Galmeria.SCS
{
    /// <summary>
    /// Заглушка короба
    /// </summary>
    [Galmeria.Acad.UgoType(2052, Text = "Заглушка короба", Version = version, IsShowInPropPage = false)]
    [SpecTableRoot] 
    public class ScsCcCork : AcadNode, IDbSpecificationObject, IDbIdProvider
    {
        /// <summary>
        /// Passed as the Version value of the UgoType attribute.
        /// </summary>
        public const int version = 5;
        /// <summary>
        /// -1 means no record is linked; MountSystem returns null when DbMsId is -1.
        /// </summary>
        private int _dbId = -1;
        private int _dbMsId = -1;
        /// <summary>
        /// The specification quantity, which is 1 by default.
        /// </summary>
        private double _specCount = 1;
        
        /// <summary>
        /// Создает элемент.
        /// </summary>
        public ScsCcCork()
        {
            TitleName = "Заглушка";
        }


        protected override IDbObject EmptyDbRef()  
        {
            return DbScsGcFitting.EmptyObjRef;
        }

        public override void OnSave(IWsWoWrapper wo)
        {
            base.OnSave(wo);
            // Rewritten on every save so that the stored tooltip follows the current children.
            wo.TooltipString = GetTooltipString();
        }

        /// <summary>
        ///  создает строку для отображения попаданием курсора на объект
        /// </summary>
        /// <returns></returns>
        public override string GetTooltipString()
        {
            // For example, with two fittings titled "F1" and "F2", the tooltip becomes
            // "Заглушка\nF1\nF2".
            string retStr = TitleName;
            ICollection<ScsCableFitting> cableFittings = GetChildren<ScsCableFitting>(typeof(ScsCableFitting));
            foreach (ScsCableFitting cableFitting in cableFittings)
            {
                retStr += "\n" + cableFitting.TitleName;
            }
            
            return retStr;
        }

        /// <summary>
        ///  Заглушка - обьект
        /// </summary>
        protected override void SetDefaultObjectLayer()
        {
            // Uses the ScsFitting key; if that layer is not registered, the object's layer is left
            // unchanged.
            AcadSystemLayer acad = CAE.CaeModule.SettingsService.LayerSettings.GetLayer(typeof(ScsFitting).Name);
            if (acad == null)
            {
                return;
            }
            ToolwareModule.LayerService.SetObjectLayer(this, acad);
        }

        #region Свойства объекта

        /// <summary>
        /// DbId and DbIdProp share _dbId. Setting DbId stores the value only, while the DbIdProp
        /// setter also resets the title.
        /// </summary>
        [UgoProperty]
        public int DbId 
        {
            get { return _dbId; }
            set { _dbId = value; }
        }
        [Galmeria.Reflection.Property(Text = "Привязка к БД", Category = "1. Характеристики")]
        [Galmeria.Reflection.PropPageButton(Text = "Привязка к БД", Icon = Galmeria.Data.Images.dbs, HandlerType = typeof(DbIdEditorButtonHandler))]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverter))]
        [PropertyOrder(101)]
        public int DbIdProp
        {
            get { return _dbId; }
            set
            {
                _dbId = value;
                // SetTitleName always writes the fixed title, so linking a record does not change
                // the displayed name.
                SetTitleName();
            }
        }
        public Type DbIdPropType
        {
            get { return typeof(DbScsCableFitting); }
        }
        public IDataObject DbIdPropDataObjectSelector()
        {
            // Opens the selection with the cork filter applied and the currently linked DbId
            // passed in.
            return ToolwareModule.DatabaseProxy.SelectDataObject<DbScsCableFitting>(CableFittingFilter, DbId);
        }
        /// <summary> Фильтр для формы выбора по базе  </summary>
        public bool CableFittingFilter(DbScsCableFitting fitt)
        {
            // Only fittings of the CORK type pass the filter.
            if (fitt.FittingType == ScsCableFittingTypeEnum.CORK)
            {
                return true;
            }
            return false;
        }

        [UgoProperty]
        public int DbMsId
        {
            get { return _dbMsId; }
            set { _dbMsId = value; }
        }
        /// <summary>
        /// Shown read-only in the property page, so the mounting system is not edited there.
        /// </summary>
        [Editor(typeof(DbIdEditor), typeof(UITypeEditor))]
        [Galmeria.Reflection.Property(Text = "Монтажная система", Category = "1. Характеристики", ReadOnly = true)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(DbIdConverter))]
        [PropertyOrder(101)]
        public int DbMsIdProp
        {
            get { return _dbMsId; }
            set { _dbMsId = value; }
        }

        public Type DbMsIdPropType
        {
            get { return typeof(DbCcMountSystem); }
        }

        #endregion
        
        #region Специфичные методы

        public DbCcMountSystem MountSystem
        {
            get
            {
                if (DbMsId == -1)
                {
                    return null;
                }

                // Returns null when the lookup finds nothing, or when the object found is not a
                // DbCcMountSystem.
                IDataObject dataObject = ToolwareModule.DatabaseProxy.GetDataObject(typeof(DbCcMountSystem), DbMsId);
                if (dataObject != null)
                {
                    return dataObject.Object as DbCcMountSystem;
                }

                return null;
            }
        }

        public void SetTitleName()
        {
            TitleName = "Заглушка";
        }

        public override System.Enum Image
        {
            get
            {
                return Images.CcCork;
            }
        }

        #endregion

        #region Реализация интерфейса IDbSpecificationObject

        /// <summary>
        /// Flattens the ChildReportObjects of every child cable fitting; the cap itself is not
        /// added to the list.
        /// </summary>
        List<IDbSpecificationObject> IDbSpecificationObject.ChildReportObjects
        {
            get
            {
                var objList = new List<IDbSpecificationObject>();

                ICollection<ScsCableFitting> cableFittings = GetChildren<ScsCableFitting>(typeof(ScsCableFitting));
                foreach (ScsCableFitting cableFitting in cableFittings)
                {
                    objList.AddRange(cableFitting.ChildReportObjects);
                }

                return objList;
            }
        }

        public double SpecCount
        {
            get { return _specCount; }
            set { _specCount = value; }
        }

        public bool IsSpec
        {
            get { return true; }
            // The setter ignores its value, so IsSpec stays true.
            set { }
        }

        #endregion
    }
}
