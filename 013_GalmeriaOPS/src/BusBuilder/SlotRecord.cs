using Galmeria.SCS;

namespace Galmeria.OPS.BusBuilder
{
    /// <summary>
    /// One loop's cable in one trace segment: the loop (Slot), its cable (Cord) and how many times the loop
    /// passes the segment (Count; a ring that comes back the same way passes twice).
    /// </summary>
    public class SlotRecord
    {
        public SlotRecord(OpsSlotSocket slot, ScsCord cord)
        {
            Slot = slot;
            Cord = cord;
        }

        public OpsSlotSocket Slot { get; private set; }

        public ScsCord Cord { get; private set; }

        public int Count { get; set; }
    }
}
