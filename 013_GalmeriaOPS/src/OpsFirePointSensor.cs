/*
 * Models the drawn point fire detector, backed by a DbOpsFirePointSensor record reached through
 * Db. The record's FirePointSensorType selects both the image and the generic mark name. The
 * record's optional sensor base is added to the report objects inherited from the base class. New
 * instances start with the label "ИП".
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.OPS.DbObjects;

namespace Galmeria.OPS
{
    /// <summary>
    /// Объект "Извещатель пожарный точечный"
    /// </summary>
    [SpecTable(Text = "Извещатели точечные", Category = "Извещатели")]
    [UgoType(5002, Version = version, Text = "Извещатель пожарный точечный")]
    public class OpsFirePointSensor : OpsFireSensor, ILabeledObjectEx
    {
        /// <summary>
        /// Version number passed to the UgoType attribute on this class.
        /// </summary>
        public const int version = 21;
        /// <summary>
        /// Обобщённое наименование дополнительных устройств ручных извещателей
        /// </summary>
        public const string MARK_HAND_POINT_SENSOR = "Ручной пожарный извещатель";
        /// <summary>
        /// Обобщённое наименование дополнительных устройств извещателей
        /// </summary>
        public const string MARK_POINT_SENSOR = "Пожарный извещатель";

        /// <summary>
        /// Конструктор объекта типа OpsFirePointSensor
        /// </summary>
        public OpsFirePointSensor()
            : base()
        {
            this.Label = "ИП";
        }

        /// <summary>
        /// Supplies the empty record stored statically on DbOpsFirePointSensor.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbOpsFirePointSensor.EmptyObjRef;
        }

        /// <summary>
        /// Привязка к БД
        /// </summary>
        [SpecField(Text = "Привязка к БД")]
        new public DbOpsFirePointSensor Db
        {
            // Casts DbRef and yields null when it holds another type; Image, ChildReportObjects
            // and MarkVariantId read the sensor type and base through this.
            get { return this.DbRef as DbOpsFirePointSensor; }
        }

        [UgoProperty]
        public bool IsHide { get; set;}

        private OpsFpsInstPlace _instalationPlace;

        
        [UgoProperty]
        public OpsFpsInstPlace InstalationPlace
        {
            get { return _instalationPlace; }
            set { _instalationPlace = value; }
        }

        public override Enum Image
        {
            get
            {
                // Thermal, Other and any unlisted type all end up with the generic FirePointSensor
                // image.
                OpsImages img = OpsImages.FirePointSensor;
                switch (Db.FirePointSensorType)
                {
                    case OpsFirePointSensorTypeEnum.Thermal: img = OpsImages.FirePointSensor;
                        break;
                    case OpsFirePointSensorTypeEnum.Smoke: img = OpsImages.FirePointSensorSmoke;
                        break;
                    case OpsFirePointSensorTypeEnum.Flame: img = OpsImages.FirePointSensorFlame;
                        break;
                    case OpsFirePointSensorTypeEnum.AlarmButton: img = OpsImages.FirePointSensorAlarm;
                        break;
                    case OpsFirePointSensorTypeEnum.Other: img = OpsImages.FirePointSensor;
                        break;
                }
                return img;
            }
        }

        /// <summary>
        /// Получим список объектов для вставки в отчеты моделирования
        /// </summary>
        override public List<IDbSpecificationObject> ChildReportObjects
        {
            get
            {
                // The sensor base is appended only when the record has HasBase set and SensorBase
                // is not null; the list comes from the base class and is returned with that
                // addition.
                List<IDbSpecificationObject> list = base.ChildReportObjects;
                if (Db.HasBase
                    && Db.SensorBase != null)
                {
                    list.Add(Db.SensorBase);
                }
                return list;
            }
        }
       
        /// <summary>
        /// Обобщённое наименование дополнительных устройств извещателей
        /// </summary>
        string ILabeledObjectEx.MarkVariantId
        {
            // Explicit interface implementation, reachable only through ILabeledObjectEx: alarm
            // buttons get the manual-detector mark, and every other type gets the generic detector
            // mark.
            get
            {
                if (this.Db.FirePointSensorType == OpsFirePointSensorTypeEnum.AlarmButton)
                    return MARK_HAND_POINT_SENSOR;
                return MARK_POINT_SENSOR;
            }
        }
    }
}
