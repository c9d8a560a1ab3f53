/*
 * Stores, as a hidden data item, a reference to one slot socket and exposes it read-only as an
 * OpsSlotSocket. Its IStructureCompose answers permit removing the item but not adding to it or
 * moving it up or down.
 */
using Galmeria.Acad;

namespace Galmeria.OPS.Box
{
    [UgoType(5040, Version = version, IsVisibleInUgoEditor = false
        , Text = "OpsBoxTrainServeItem")]
    public sealed class OpsBoxTrainServeItem : AcadData,IStructureCompose
    {
        public const int version = 2;
        private AcadObjectRef _slotSocketRef;

        public OpsBoxTrainServeItem()
        {
            // The reference object is created with this item as owner, so SlotSocketRef is never
            // null straight after construction.
            _slotSocketRef = new AcadObjectRef(this);
        }

        [UgoProperty(PrpType = PropertyType.Conditional)]
        public AcadObjectRef SlotSocketRef
        {
            get { return _slotSocketRef; }
            set { _slotSocketRef = value; }
        }

        [Galmeria.Reflection.Property(Text = @"Обслуживаемое подключение", Category = @"Характеристики", ReadOnly = true)]
        public OpsSlotSocket SlotSocket
        {
            get
            {
                // Yields null when the reference is unresolved or points at something that is not
                // an OpsSlotSocket.
                return SlotSocketRef.RefObject as OpsSlotSocket;
            }
        }

        public override System.Enum Image
        {
            get { return OpsImages.SlotSocket; }
        }

        bool IStructureCompose.IsCanAddToObj
        {
            get { return false; }
        }

        bool IStructureCompose.IsCanDownObj
        {
            get { return false; }
        }

        bool IStructureCompose.IsCanRemoveObj
        {
            get { return true; }
        }

        bool IStructureCompose.IsCanUpObj
        {
            get { return false; }
        }
    }
}
