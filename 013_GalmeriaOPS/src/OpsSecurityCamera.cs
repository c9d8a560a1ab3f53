/*
 * Defines the security camera drawing object, which can hold an objective lens bound to the
 * database. Setting the lens id loads the lens record into the held lens object. When the camera's
 * record marks it as complex, the lens is shown in the property grid and added to the report's
 * child objects. Its marking properties take the number from a parent video device and use "X"
 * when there is none.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.OPS.DbObjects;
using Galmeria.Reflection;
using Galmeria.Utils.NetLib;

namespace Galmeria.OPS
{
    [UgoType(5031, Version = version, Text = "Камеры")]
    [SpecTable(Text = "Видеокамера", Category = "Видеонаблюдение")]
    public sealed class OpsSecurityCamera : OpsDevice
    {
        public const int version = 18;

        [SpecField(Text = "Привязка к БД")]
        public DbOpsSecurityCamera Db
        {
            get { return DbRef as DbOpsSecurityCamera; }
        }

        protected override IDbObject EmptyDbRef()
        {
            return DbOpsSecurityCamera.EmptyObjRef;
        }

        public override Enum Image
        {
            get { return OpsImages.SecurityCamera; }
        }

        public override bool IsDictate
        {
            get { return false; }
        }

        private int _objectiveLensDbId;

        [UgoProperty]
        public int ObjectiveLensDbId
        {
            get { return _objectiveLensDbId; }
            set
            {
                // The lens is reloaded only when the id changes and a lens database source exists;
                // its DbId and the stored id are updated in either case.
                var dbSourse = ToolwareModule.DatabaseProxy.GetDb(typeof (DbOpsObjectiveLens));
                if (ObjectiveLens.DbId != value && dbSourse != null)
                    dbSourse.LoadObject(ObjectiveLens, value, false);
                ObjectiveLens.DbId = value;
                _objectiveLensDbId = value;
            }
        }

        /// <summary>
        /// The camera holds one lens object for its whole life; loading fills this object in place
        /// instead of replacing it.
        /// </summary>
        private ClearableEmpty<OpsObjectiveLens> _objectiveLens = new ClearableEmpty<OpsObjectiveLens>();

        [Editor(typeof(DbEditorNewObject), typeof(UITypeEditor))]
        [DynamicPropertyFilter("IsComplex", "True")]
        [PropertyOrder(202)]
        [Reflection.Property(Text = "Объектив", Category = CommonCategories.Technical)]
        public OpsObjectiveLens ObjectiveLens
        {
            get { return _objectiveLens.Value; }
            // The given lens instance itself is not stored: only its DbId is used, and the record
            // is loaded into the held lens.
            set { ObjectiveLensDbId = value.DbId; }
        }

        [Reflection.Property(Visible = false)]
        public bool IsComplex
        {
            get { return Db.IsComplexCamera(); }
        }

        public override List<IDbSpecificationObject> ChildReportObjects
        {
            get
            {
                var childs = base.ChildReportObjects;

                // Only complex cameras list their lens as a report child, after the base children.
                if (IsComplex)
                    childs.Add(ObjectiveLens);
                return childs;
            }
        }

        [Markable("Номер видеоустройства")]
        public string MarkControllerDevice
        {
            get
            {
                string result = string.Empty;

                // Traced: no parent gives "X"; a parent that is not an OpsVideoDevice leaves the
                // result empty, which also gives "X"; a video device with an empty number gives
                // "X" too.
                var parent = GetNodeOfMasterSlot(this);
                if(parent == null)
                    result = "X";

                var videoDevice = parent as OpsVideoDevice;
                if (videoDevice != null)
                    result = videoDevice.ControlDeviceNumber;

                if(string.IsNullOrEmpty(result))
                    return "X";

                return result;
            }
        }

        [Markable("Номер шлейфа")]
        public string MarkSlaveTrainNumber
        {
            get
            {
                return GetSlaveTrainNumber();
            }
        }

        [Markable("Порядковый номер в шлейфе")]
        public string MarkTrainNumber
        {
            get
            {
                return TrainNumberForMarkingStr;
            }
        }

        public override string Category
        {
            get { return "Видеокамеры"; }
        }
    }
}
