/*
 * Represents a video-surveillance device in the drawing, bound to a DbOpsVideoDevice database
 * record. It reports itself as a master device that can start a new train and can be replaced. It
 * picks its tree image from the database record's video device type. Its database binding is
 * exposed as a property-grid field with a custom editor and button handler.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;


using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.SCS;


namespace Galmeria.OPS
{
    /// <summary>
    /// Видеоуправляемое оборудование
    /// </summary>
    [SpecTable(Text = "Оборудование видеонаблюдения", Category = "Видеонаблюдение")]
    [Acad.UgoType(5032, Version = version, Text = "Оборудование")]
    public sealed class OpsVideoDevice : OpsDevice, IControlDevice, IBusDevice
    {
        /// <summary>
        /// Версия объекта
        /// </summary>
        public new const int version = 17;

        /// <summary>
        /// Backing field of ControlDeviceNumber; values are stored without any check or conversion.
        /// </summary>
        string _controlDeviceNumber;

        /// <summary>
        /// Привязка к БД
        /// </summary>
        [SpecField(Text = "Привязка к БД")]
        public Galmeria.OPS.DbObjects.DbOpsVideoDevice Db { get { return DbRef as Galmeria.OPS.DbObjects.DbOpsVideoDevice; } }

        /// <summary>
        /// Returns DbOpsVideoDevice.EmptyObjRef as this type's empty database reference.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return Galmeria.OPS.DbObjects.DbOpsVideoDevice.EmptyObjRef;
        }
        
        /// <summary>
        /// Passes straight through to DbId. The attributes give the property grid an id converter,
        /// a full refresh after each change, and the button handler that rebinds the device.
        /// </summary>
        [TypeConverter(typeof(DbIdConverter))]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyOrder(101)]
        [Property(Text = "Привязка к БД", Category = CommonCategories.Reference)]
        [PropPageButton(Text = "Привязка к БД", Icon = Galmeria.Data.Images.OpsControlDeviceGroup, HandlerType = typeof(OpsDeviceDbIdChangerButtonHandler))]
        [System.ComponentModel.Editor(typeof(DbIdEditor<OpsDeviceDbIdChangerButtonHandler>), typeof(UITypeEditor))]
        public override int DbIdPrp
        {
            get { return base.DbId; }
            set { base.DbId = value; }
        }

        /// <summary>
        /// Номер СУ/блока
        /// </summary>
        [UgoProperty]
        [Markable("Номер СУ")]
        [Property(Text = "Номер СУ", Category = "1. Характеристики")]
        public string ControlDeviceNumber
        {
            get { return _controlDeviceNumber; }
            set { _controlDeviceNumber = value; }
        }

        /// <summary>
        /// Можно ли создавать здесь новый управляющий шлейф
        /// </summary>
        public bool IsStartNewTrain { get { return true; } }

        /// <summary>
        /// Образ
        /// </summary>
        public override Enum Image
        {
            get
            {
                // Db is null when DbRef is not a DbOpsVideoDevice, and reading VideoDeviceType
                // then throws NullReferenceException. OTHER and any unlisted type share the Mux
                // image.
                switch (Db.VideoDeviceType)
                {
                    case DbObjects.OpsVideoDeviceTypeEnum.VIDEO_SPLITTER: return OpsImages.VideoSplitter;
                    case DbObjects.OpsVideoDeviceTypeEnum.QUADRATOR: return OpsImages.Quadrator;
                    case DbObjects.OpsVideoDeviceTypeEnum.MUX: return OpsImages.Mux;
                    case DbObjects.OpsVideoDeviceTypeEnum.COMMUTATOR: return OpsImages.VideoCommutator;
                    case DbObjects.OpsVideoDeviceTypeEnum.OTHER: return OpsImages.Mux;
                    default: return OpsImages.Mux;
                }
            }
        }

        /// <summary>
        /// Категория
        /// </summary>
        public override string Category
        {
            get { return "Оборудование видеонаблюдения"; }
        }

        /// <summary>
        /// Unconditionally true, so every video device counts as a master device whatever its
        /// record.
        /// </summary>
        public override bool IsMasterDevice
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Also unconditionally true, so replacement is permitted for every video device regardless
        /// of its database record.
        /// </summary>
        public override bool IsCanReplaceObj
        {
            get
            {
                return true;
            }
        }
        #region IBusDevice Members

        /// <summary>
        /// The interface member returns the base class value rather than the DbOpsVideoDevice cast
        /// used by the public Db property.
        /// </summary>
        IDbObject IBusDevice.Db
        {
            get { return base.Db; }
        }
        #endregion

    }
}
