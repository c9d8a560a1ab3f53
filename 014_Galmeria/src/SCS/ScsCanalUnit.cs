/*
 * Obsolete drawing element marking a channel unit, such as a cable, gutter or tube channel, and
 * linking it to a database record by id. CanalType drives both which database type DbIdType offers
 * for the link and whether IStructureCompose allows objects to be added to the unit. DbId is the
 * property-grid face of DbIdProp, and both read and write the same field. Selecting a record works
 * only when the unit sits inside a ScsCanalContainer.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS
{
    /// <summary>
    /// Блок информации – содержит идентификатор порта в канале
    /// </summary>
    [Obsolete]
    [UgoType(2080, Text = "ScsCanalUnit", Version = version, IsDo = true)]
    public class ScsCanalUnit : AcadData, IStructureCompose
    {
        #region version

        public const int version = 2;

        #endregion

        /// <summary>
        /// Starts at the enum's default member until it is set; both DbIdType and IsCanAddToObj
        /// switch on it.
        /// </summary>
        private ScsCanalTypeEnum _canalType;

        /// <summary>
        /// Value of -1 means no database record is linked.
        /// </summary>
        private int _dbId = -1;

        private string _cabelCanalName = "";

        /// <summary>
        /// Each unit gets its own layer object and a fixed title, which ToString returns.
        /// </summary>
        public ScsCanalUnit()
        {
            Layer = new AcadSystemLayer();

            TitleName = "ScsCanalUnit";
        }

        /// <summary>
        /// Saved with the element; DbId reads and writes through it, so the two can never differ.
        /// </summary>
        [UgoProperty]
        /// <summary>
        /// Привязка к объекту БД свойство
        /// </summary>
        public int DbIdProp
        {
            get
            {
                return _dbId;
            }
            set
            {
                _dbId = value;
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [PropertyOrder(101)]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [PropPageButton(Text = "Привязка к БД", Icon = Data.Images.dbs, HandlerType = typeof(DbIdEditorButtonHandler))]
        [TypeConverter(typeof(DbIdConverter))]
        [Property(Text = "Привязка к БД", Category = ObjectLib.WireCommon.CommonCategories.Characteristic)]
        /// <summary>
        /// Привязка к объекту БД
        /// </summary>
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

        /// <summary>
        /// Returns null when the unit's parent is not a ScsCanalContainer, so a detached unit
        /// cannot be linked. Otherwise the database proxy asks for an object of DbIdType.
        /// </summary>
        public IDataObject DbIdDataObjectSelector()
        {
            var parent = ParentObject as ScsCanalContainer;
            if (parent == null)
            {
                return null;
            }

            return ToolwareModule.DatabaseProxy.SelectDataObject(DbIdType);
        }

        /// <summary>
        /// Maps CABLE, GUTTER and TUBE to their database classes.
        /// </summary>
        public Type DbIdType
        {
            get
            {
                switch (CanalType)
                {
                    case ScsCanalTypeEnum.CABLE:
                        return typeof(DbScsCabelCanal);
                    case ScsCanalTypeEnum.GUTTER:
                        return typeof(DbScsGutterCanal);
                    case ScsCanalTypeEnum.TUBE:
                        return typeof(DbScsTubeCanal);
                }
                // Reached for any CanalType value not listed, so callers must expect null.
                return null;
            }
        }

        #region IStructureCompose Members

        /// <summary>
        /// Only cable and gutter channels accept added objects; tube channels and every other value
        /// refuse them.
        /// </summary>
        bool IStructureCompose.IsCanAddToObj
        {
            get
            {
                switch (CanalType)
                {
                    case ScsCanalTypeEnum.CABLE:
                    case ScsCanalTypeEnum.GUTTER:
                        {
                            return true;
                        }
                    default:
                        {
                            return false;
                        }
                }
            }
        }

        /// <summary>
        /// Removing, moving up and moving down are allowed for all channel types.
        /// </summary>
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

        public override Enum Image
        {
            get
            {
                return Acad.Images.Section;
            }
        }

        public override string ToString()
        {
            return TitleName;
        }
        /// <summary>
        /// Read-only in the grid, so it is changed only from code.
        /// </summary>
        [PropertyOrder(100)]
        [Galmeria.Reflection.Property(Text = "Имя конфигурации", Category = ObjectLib.WireCommon.CommonCategories.Characteristic, ReadOnly = true)]
        [UgoProperty]
        public string CabelCanalName
        {
            get
            {
                return _cabelCanalName;
            }
            set
            {
                _cabelCanalName = value;
            }
        }

        /// <summary>
        /// Слой элемента
        /// </summary>
        [PropertyOrder(102)]
        [Galmeria.Reflection.Property(Text = "Слой", Category = ObjectLib.WireCommon.CommonCategories.Characteristic)]
        [UgoProperty]
        public AcadSystemLayer Layer { get; set; }

        /// <summary>
        /// Saved with the element; changing it changes both the database type offered for linking
        /// and whether children may be added.
        /// </summary>
        [UgoProperty]
        public ScsCanalTypeEnum CanalType
        {
            get { return _canalType; }
            set { _canalType = value; }
        }
    }
}
