/*
 * Linear fire sensor models built on OpsFireSensor. OpsLinearSensor binds to the
 * DbOpsFireLinearSensor catalog record and takes its layer from layer settings, looked up by class
 * name. It reports IsDictate as false and adds the catalog's sensor base to its report children.
 * OpsLinearSensorReceiver gives it its own image. When it sits inside an OpsLinearFpsComplex, it
 * shows the complex's title and label instead of its own.
 */
namespace Galmeria.OPS
{
    using System;
    using System.Collections.Generic;
    using Galmeria.Acad;
    using Galmeria.CAE;
    using Galmeria.Data;
    using Galmeria.ObjectLib.WireCommon;
    using Galmeria.OPS.DbObjects;
    using Galmeria.OPS.Reports;
    using Galmeria.OPS.Reports.SchemaReport;
    using Galmeria.Reflection;


    public class OpsLinearSensor : OpsFireSensor
    {
        [CAE.SpecField(Text = "Привязка к БД")]
        public new DbOpsFireLinearSensor Db
        {
            get { return DbRef as DbOpsFireLinearSensor; }
        }

        public const int version = 18;

        /// <summary>
        /// The empty reference comes from the static kept on DbOpsFireLinearSensor, so it is shared
        /// by every linear sensor.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbOpsFireLinearSensor.EmptyObjRef;
        }

        protected override void SetDefaultObjectLayer()
        {
            // The key is typeof(OpsLinearSensor).Name, not GetType(), so OpsLinearSensorReceiver
            // is also placed on the layer set up for OpsLinearSensor.
            var schemaLayer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(OpsLinearSensor).Name);
            // When no layer is configured for this key, the object's layer is left unchanged.
            if (schemaLayer == null)
            {
                return;
            }
            ToolwareModule.LayerService.SetObjectLayer(this, schemaLayer);
        }

        /// <summary>
        /// 不映射
        /// </summary>
        public override bool IsDictate
        {
            get
            {
                return false;
            }
        }

        public override List<IDbSpecificationObject> ChildReportObjects
        {
            get
            {
                // The sensor base is added to the list built by the base class, after that class's
                // own entries.
                var result = base.ChildReportObjects;
                // When a base is fitted it is added once, so the bill of materials counts one
                // base per sensor.
                if (Db.HasBase && Db.SensorBase != null)
                {
                    result.Add(Db.SensorBase);//输出基座
                }
                return result;
            }
        }
    }

    [SpecTable(Text = "Извещатели линейные", Category = "Извещатели"),
    UgoType(5009, Text = "Извещатель линейный. Приемник", Version = OpsLinearSensorReceiver.version)]
    public class OpsLinearSensorReceiver : OpsLinearSensor
    {
        public override Enum Image
        {
            get
            {
                return OpsImages.LinearSensorReceiver;
            }
        }

        /// <summary>
        /// Inside an OpsLinearFpsComplex the complex's title is shown. The setter still writes the
        /// receiver's own title, which shows again once it has no such parent.
        /// </summary>
        public override string TitleName
        {
            get
            {
                if (ParentObject is OpsLinearFpsComplex)
                {
                    return (ParentObject as OpsLinearFpsComplex).TitleName;
                }
                return base.TitleName;
            }
            set
            {
                base.TitleName = value;
            }
        }

        /// <summary>
        /// Hides the inherited version 18; the UgoType attribute on this class reads this constant,
        /// so the receiver is registered as version 19.
        /// </summary>
        public const int version = 19;
        [Reflection.Property(Text = "Позиция (Маркировка)", Category = CommonCategories.MainGroup), Reports.OpsAddressTableField(Text = "Позиция (Маркировка)"), UgoProperty, Reports.OpsTableCablingField(Text = "Позиция (Маркировка)"), PropertyOrder(99), OpsExtendedCableDicField(Text = "Позиция (Маркировка)")]
        public override string Label
        {
            get
            {
                // Like TitleName, the label comes from an enclosing OpsLinearFpsComplex, while the
                // setter keeps writing the receiver's own label.
                if (ParentObject is OpsLinearFpsComplex)
                {
                    return (ParentObject as OpsLinearFpsComplex).Label;
                }
                return base.Label;
            }
            set
            {
                base.Label = value;
            }
        }
    }
}
