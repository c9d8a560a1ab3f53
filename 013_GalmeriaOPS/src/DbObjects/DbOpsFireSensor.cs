/*
 * Extends the annunciator database record with a flag for a base and a reference to a sensor base.
 */
using System.ComponentModel;
using Galmeria.Data;
using Galmeria.Reflection;

namespace Galmeria.OPS.DbObjects
{
    // ReSharper disable UnusedMember.Global
    public class DbOpsFireSensor : DbOpsAnnunciator
    {
        private bool _hasBase = false;
        private OpsFireSensorBase _sensorBase;

        [DataFieldPrimitive(Text = "Наличие базового основания", Name = "HasBase",
            Category = "2. Технические данные", DefaultValue = false)]
        [PropertyOrder(212)]
        public bool HasBase
        {
            get { return _hasBase; }
            set
            {
                _hasBase = value;
            }
        }

        /// <summary>
        /// The filter shows this property only when HasBase is "1" or "True"; clearing the flag
        /// hides it but leaves the stored reference in place.
        /// </summary>
        [DataFieldParent(Name = "SensorBase", Text = "Базовые основания",
            Category = "2. Технические данные")]
        [DynamicPropertyFilter("HasBase", new[] { "1", "True" })]
        [PropertyOrder(213)]
        public virtual OpsFireSensorBase SensorBase
        {
            get{return _sensorBase;}
            set{_sensorBase = value;}
        }
        
    }
    // ReSharper restore UnusedMember.Global
}
