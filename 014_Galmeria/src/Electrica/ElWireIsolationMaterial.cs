/*
 * Describes a cable insulation material as an editable data type: a name, four conductor
 * temperature limits in °C, and a database id. The attributes register it for the client under
 * cable products, set the order of its properties in the editor and mark the name as the main
 * field. A single shared default instance is exposed for use where no material has been chosen.
 */
using Galmeria.Common;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio;

namespace Galmeria.Electrica
{
    [DataType(Text = "Материалы изоляции кабелей", Name = "ElWireIsolationMaterial", Category = "Кабельно-проводниковая продукция",
       Application = new[] { ApplicationTypeEnum.Client })]
    public class ElWireIsolationMaterial : INotSpecExtraEquipment, IDbIdProvider
    {
        // One instance for all callers, built by the default constructor, so it holds the default
        // temperatures and a null name.
        public static ElWireIsolationMaterial EmptyWireIsolationMaterial
        {
            get { return _emptyWireIsolationMaterial; }
        }

        private static ElWireIsolationMaterial _emptyWireIsolationMaterial = new ElWireIsolationMaterial();

        private string _materialName;
        // These initializers repeat each property's DefaultValue attribute (80, 160, 250 and 350
        // °C), so a new object and the editor default agree; change both together.
        private double _Tlong = 80;
        private double _tKzUseabilityMin = 160;
        private double _tKzUseabilityMax = 250;
        private double _tFire = 350;

        [DataFieldPrimitive(
           Text = "Название изолирующего материала",
           Name = "mName",
           Main = true,
           Category = "Характеристики изоляции")]
        [PropertyOrder(100)]
        public string MaterialName
        {
            get { return _materialName; }
            set { _materialName = value; }
        }

        // Long-term permissible conductor temperature.
        [PropertyOrder(101)]
        [DataFieldPrimitive(
           Text = "Tд.д. (Длит. допуст. темп. жилы), °С",
           Description = "Значение расчетной длительнодопустимой температуры жилы, °С, Из циркуляра № Ц-02-98(Э)",
           DefaultValue = 80,
           Category = "Характеристики изоляции")]
        public double Tlong
        {
            get { return _Tlong; }
            set { _Tlong = value; }
        }

        // Lower bound of the conductor heating temperature used to judge whether a cable is fit
        // for further use after a short circuit; nothing here checks that it stays below
        // TkzUseabilityMax.
        [DataFieldPrimitive(
           Text = "Tприг.мин. (Значение температуры нагрева жил при определении пригодности кабелей к дальнейшей эксплуатации после короткого замыкания min), °С",
           Description = "Значение температуры нагрева жил при определении пригодности кабелей к дальнейшей эксплуатации после короткого замыкания min, °С, Из циркуляра № Ц-02-98(Э)",
           DefaultValue = 160,
           Category = "Характеристики изоляции")]
        [PropertyOrder(102)]
        public double TkzUseabilityMin
        {
            get { return _tKzUseabilityMin; }
            set { _tKzUseabilityMin = value; }
        }

        [DataFieldPrimitive(
           Text = "Tприг.макс. (Значение температуры нагрева жил при определении пригодности кабелей к дальнейшей эксплуатации после короткого замыкания max), °С",
           Description = "Значение температуры нагрева жил при определении пригодности кабелей к дальнейшей эксплуатации после короткого замыкания max, °С, Из циркуляра № Ц-02-98(Э)",
           DefaultValue = 250,
           Category = "Характеристики изоляции")]
        [PropertyOrder(103)]
        public double TkzUseabilityMax
        {
            get { return _tKzUseabilityMax; }
            set { _tKzUseabilityMax = value; }
        }

        // Conductor heating temperature for the non-ignition check; PropertyOrder values 100 to
        // 104, not declaration order, set the display order.
        [PropertyOrder(104)]
        [DataFieldPrimitive(
           Text = "Tвозг. (Темп. нагр. жил при проверке на невозгорание), °С",
           Description = "Значение температуры нагрева жил при проверке на невозгорание, °С, Из циркуляра № Ц-02-98(Э)",
           DefaultValue = 350,
           Category = "Характеристики изоляции")]
        public double Tfire
        {
            get { return _tFire; }
            set { _tFire = value; }
        }

        // Returns null while MaterialName is unset, as on the shared empty instance.
        public override string ToString()
        {
            return MaterialName;
        }

        #region IDbIdProvider Members

        // Auto-property, so the id is 0 until something assigns it.
        public int DbId { get; set; }

        #endregion
    }
}
