/*
 * Represents a two-block active optoelectronic detector as a drawing complex that acts as a port
 * and room slave. The constructor sets the label, whose setter mirrors it into TitleName, and
 * flags the object as a slave. Attach records the complex centre as Position before the base
 * attachment runs. The explicit interface members expose that position, the title, a fixed room
 * category, an empty database name and black text.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Utils;
using IWsWoWrapper = Galmeria.Acad.IWsWoWrapper;
using Point3d = Galmeria.Acad.Point3d;

namespace Galmeria.OPS
{
    [UgoType(5020, Text = "Извещатель оптико-электронный активный двублочный: (ОПС)", Version = version, IsVisibleInUgoEditor = false)]
    public class OpsOptoelectronicActiveTwoBlockComplex : AcadComplex, IRoomSlave, IPortSlave, IPortMasterSlave, IPortArchitecture
    {
        /// <summary>
        /// Supplies the Version value of the UgoType attribute on this class.
        /// </summary>
        public const int version = 2;

        private string _label;

        public OpsOptoelectronicActiveTwoBlockComplex()
        {
            _label = "Извещатель оптико-электронный активный двублочный";
            Label = "Извещатель оптико-электронный активный двублочный";
            ( this ).  _isSlave = true;
        }

        [PropertyOrder(100)]
        [Galmeria.Reflection.PropertyAttribute(Text = "Обозначение", Category = CommonCategories.Main)]
        [UgoProperty]
        public string Label
        {
            get { return _label; }
            set
            {
                // Each label write also replaces TitleName, which IPortSlave.SlaveName returns.
                _label = value;
                ( this ).TitleName = (value);
            }
        }

        public override System.Enum Image
        {
            get { return OpsGuardAnnunciatorEnum.OptoelectronicActiveTwoBlock; }
        }

        public override string GetTooltipString()
        {
            return "Извещатель оптико-электронный активный двублочный";
        }

        public override void Attach(IWsWoWrapper wo)
        {
            Position = wo.ComplexCenter;
            base.Attach(wo);
        }

        private Point3d _position;

        public Point3d Position
        {
            get { return _position; }
            set { _position = value; }
        }

        string IPortSlave.SlaveName
        {
            get { return ( this ).TitleName; }
        }

        string IPortSlave.SlaveDbName
        {
            get { return ""; }
        }

        object IPortSlave.SlaveOwner
        {
            get { return this; }
        }

        CwColor IPortSlave.TextColor
        {
            get { return CwColors.Black; }
        }

        Point3d IRoomSlave.Position
        {
            get { return Position; }
        }

        string IRoomSlave.Category
        {
            get { return "Извещатели оптико-электронные активные двублочные"; }
        }

        int IRoomSlave.RoomIndex
        {
            // The room index is always reported as -1, and any value assigned to it is discarded.
            get { return -1; }
            set { }
        }
    }
}
