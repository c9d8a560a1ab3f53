/*
 * Replaces the cord ids on slot sockets in a net with the ids from the wire converter's cache,
 * then saves the changed objects.
 */
using Galmeria.Acad;

namespace Galmeria.OPS
{
    public class OpsSlotSocketCordConverter
    {
        public void Convert(AcadNet net)
        {
            foreach (var node in net.Nodes)
            {
                var slot = node as OpsSlotSocket;
                if (slot != null)
                {
                	int newId = -1;
                	// Cords whose id is not in the cache keep their id and are not marked as
                	// modified.
                	var value = SCS.WireConverterToElWires.ControlsIdCashe.TryGetValue(slot.UsingCord.DbId, out newId);
                	if (value)
                	{
                		slot.UsingCord.DbId = newId;
                		slot.Modify();
                	}
                }
            }
            // Saving happens once after the loop, so all sockets changed in the pass are written
            // together.
            net.SaveMeModifiedObjects();
        }
    }
}
