/*
 * Represents a tray cap placed in the drawing as a CAD node, bound by database ids to a fitting
 * record and to a mount system. Both ids start at -1, meaning unbound. The editable DbIdProp picks
 * a record through a selector limited to cork fittings and resets the title, while the plain DbId
 * and DbMsId setters only store the value. The tooltip and the specification children are built
 * from the ScsGcFitting children under the node, and the cap always reports itself as part of the
 * specification.
 */
using System;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Electrica;
using Galmeria.Kit;
using Galmeria.Reflection;
using System.ComponentModel;
using System.Collections.Generic;
using Galmeria.SCS.DbObjects;
using Galmeria.Data;
using Galmeria.Data.UI;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using Galmeria.Controls;

namespace Galmeria.SCS
{
    /// <summary>
    /// Заглушка лотков
    /// </summary>
    [UgoType(2088, Version = version, Text = "Заглушка лотков", IsShowInPropPage = false)]
    [SpecTableRoot]
    public class ScsGcCork : AcadNode, IDbSpecificationObject, IDbIdProvider
    {
        public const int version = 4;
        #region Поля
        private int _dbId = -1;

        private int _dbMsId = -1; //id монтажной
        /// <summary>
        /// Starts at 1, so a new cap counts once in the specification.
        /// </summary>
        private double _specCount = 1;

        #endregion

        #region Кострукторы/Инициализация

        public ScsGcCork()
        {
            TitleName = "Заглушка";
        }

        protected override IDbObject EmptyDbRef()
        {
            // Returns the shared empty fitting object as this node's empty database reference.
            return DbScsGcFitting.EmptyObjRef;
        }

        public override void OnSave(IWsWoWrapper wo)
        {
            base.OnSave(wo);
            // The tooltip is computed at save time, so it reflects the children present when
            // saving.
            wo.TooltipString = GetTooltipString();
        }

        public override string GetTooltipString()
        {
            // Example: with two child fittings A and B, the tooltip is the title, then A and B,
            // each on its own line.
            string text = TitleName;

            List<ScsGcFitting> fitts = GetChildren<ScsGcFitting>(typeof(ScsGcFitting));
            foreach (ScsGcFitting fitt in fitts)
            {
                text += "\n" + fitt.TitleName;
            }
            return text;
        }
        protected override void SetDefaultObjectLayer()
        {
            // The layer is looked up under the ScsFitting type name, so caps share the fitting
            // layer. If there is no such layer, the object's layer is left as it is.
            AcadSystemLayer layer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(ScsFitting).Name);
            if (layer == null)
                return;
            ToolwareModule.LayerService.SetObjectLayer(this, layer);
        }

        #endregion

        #region AcadData
        [UgoProperty]
        public int DbId
        {
            // Shares _dbId with DbIdProp but skips SetTitleName.
            get { return _dbId; }
            set
            {
                _dbId = value;
            }
        }

        [TypeConverter(typeof(DbIdConverter))]
        [Reflection.Property(Text = "Привязка к БД", Category = "1. Характеристики")]
        [Reflection.PropertyOrder(101)]
        [PropPageButton(Text = "Привязка к БД", Icon = Galmeria.Data.Images.dbs, HandlerType = typeof(DbIdEditorButtonHandler))]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        public int DbIdProp
        {
            get { return _dbId; }
            set
            {
                _dbId = value;
                SetTitleName();              
            }
        }

        public Type DbIdPropType
        {
            get { return typeof(DbScsGcFitting); }
        }

        public IDataObject DbIdPropDataObjectSelector()
        {
            // The current DbId is passed along with the filter, and only CORK fittings can be
            // chosen.
            return ToolwareModule.DatabaseProxy.SelectDataObject<DbScsGcFitting>(CableFittingFilter, DbId);  
        }

        public bool CableFittingFilter(DbScsGcFitting fitt)
        {
            if (fitt.FittingType == ScsGutterFittingTypeEnum.CORK)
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

        [RefreshProperties(RefreshProperties.All)]
        [Reflection.Property(Text = "Монтажная система", Category = "1. Характеристики", ReadOnly = true)]
        [TypeConverter(typeof(DbIdConverter))]
        [Reflection.PropertyOrder(101)]
        [Editor(typeof(DbIdEditor), typeof(UITypeEditor))]
        public int DbMsIdProp
        {
            get { return _dbMsId; }
            set
            {
                _dbMsId = value;
            }
        }

        public Type DbMsIdPropType
        {
            get { return typeof(DbGcMountSystem); }
        }

        public DbGcMountSystem MountSystem
        {
            get
            {
                // An id of -1 returns null without querying the database. A record of another type
                // also gives null through the as cast.
                if (DbMsId == -1)
                    return null;
                else
                {
                    // A missing record gives null.
                    IDataObject obj = ToolwareModule.DatabaseProxy.GetDataObject(typeof(DbGcMountSystem), DbMsId);
                    if (obj != null)
                        return obj.Object as DbGcMountSystem;
                    else
                        return null;
                }
            }
        }

        #endregion

        #region Операции

        public void SetTitleName()
        {
            // The title is fixed and does not depend on the bound record.
            TitleName = "Заглушка";
        }
   
        #endregion

        #region AcadObject

        public override Enum Image
        {
            get { return ObjectLib.WireCommon.Images.CcCork; }
        }

        #endregion AcadObject

        #region ISpecificationObject

        List<IDbSpecificationObject> IDbSpecificationObject.ChildReportObjects
        {
            get
            {
                // The cap adds no entry of its own here; the list joins each child fitting's own
                // report children in order.
                var list = new List<IDbSpecificationObject>();

                List<ScsGcFitting> fitts = GetChildren<ScsGcFitting>(typeof(ScsGcFitting));

                foreach (ScsGcFitting fitt in fitts)
                {
                    list.AddRange(((IDbSpecificationObject)fitt).ChildReportObjects);
                }

                return list;
            }
        }

        public double SpecCount
        {
            get { return _specCount; }
            set { _specCount = value; }
        }

        public bool IsSpec
        {
            // Always true, and the setter discards its value, so the cap cannot be excluded
            // through this property.
            get { return true; }
            set { }
        }

        #endregion
    }
}
