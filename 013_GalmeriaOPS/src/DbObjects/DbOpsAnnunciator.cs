/*
 * Holds the database record for an annunciator device. It inherits the shared device fields from
 * DbOpsDevice and adds a device-type reference, duty current, addressing kind and control area.
 * Attributes on each property set its caption, property-grid category and display order.
 * AddressTypeDbEnum exposes the addressing kind as an int next to the typed property, and both
 * read and write the same backing field.
 */
using System.ComponentModel;
using Galmeria.Data;
using Galmeria.CAE;
using Galmeria.Studio;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Reflection;

namespace Galmeria.OPS.DbObjects
{
    [ItemSerializable]
    public class DbOpsAnnunciator : DbOpsDevice, IAddressDevice, IDeviceType
    {
        private DbOpsDeviceType _deviceType;
        private double _dutyCurrent;
        private OpsAddressAnnunciatorTypeEnum _addressType;

        [PropertyOrder(199)]
        [DataFieldParent(Name = "DeviceType", Text = "Тип устройства", Category = "2. Технические данные")]
        public virtual DbOpsDeviceType DeviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }

        [DataFieldPrimitive(Text = "Ток потребления в дежурном режиме, мА", Category = "3. Электротехнические данные")]
        [PropertyOrder(303)]
        public double DutyCurrent { get { return _dutyCurrent; } set { _dutyCurrent = value; } }

        [PropertyOrder(304)]
        public double Resistance
        {
            get
            {
                if (_dutyCurrent == 0)
                    return 0;
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// DefaultValue makes NOT_ADDRESS the addressing kind when no value has been given.
        /// </summary>
        [DataFieldPrimitive(Text = "Адресность", Category = "2. Технические данные", DefaultValue = OpsAddressAnnunciatorTypeEnum.NOT_ADDRESS)]
        [PropertyOrder(208)]
        public virtual OpsAddressAnnunciatorTypeEnum AddressType { get { return _addressType; } set { _addressType = value; } }

        /// <summary>
        /// The getter returns 1 whatever AddressType holds.
        /// </summary>
        public virtual int UsedAddressCount
        {
            get
            {
                return 1;
            }
            set
            {
            }
        }

        /// <summary>
        /// Casts in both directions with no range check. Writing an int that matches no member
        /// leaves AddressType holding an undefined enum value rather than failing.
        /// </summary>
        public int AddressTypeDbEnum
        {
            get
            {
                return (int)AddressType;
            }
            set
            {
                AddressType = (OpsAddressAnnunciatorTypeEnum)value;
            }
        }

        [DataFieldPrimitive(Text = "Площадь контроля, м²", Category = "2. Технические данные")]
        [PropertyOrder(210)]
        public double ControlArea { get; set; }
    }
}
