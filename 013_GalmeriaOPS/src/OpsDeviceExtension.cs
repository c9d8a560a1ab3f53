/*
 * Finds the slot sockets of a bus device, returning either every socket of one link type or only
 * the master sockets. Both methods search the device's child ScsPanel objects when it has any, and
 * the device itself otherwise. So when a device has panels, sockets placed directly on the device
 * are not returned.
 */
using Galmeria.Acad;
using Galmeria.SCS;
using System.Collections.Generic;
using System.Linq;

namespace Galmeria.OPS
{
    public static class OpsDeviceExtension
    {
        /// <summary>
        /// Возвращает разьемы указанного типа
        /// </summary>
        /// <param name="source"></param>
        /// <param name="socketType"></param>
        /// <returns></returns>
        public static List<OpsSlotSocket> GetSocketByType(this IBusDevice source, OpsLinkTypeEnum socketType)
        {
            List<OpsSlotSocket> result = new List<OpsSlotSocket>();
            List<IAcadObject> panels = new List<IAcadObject>();
            // Example: a device with two child panels yields the sockets of both panels in panel
            // order, while a device with no panels is searched as a single container.
            List<ScsPanel> childPanels = source.GetChildren<ScsPanel>(typeof(ScsPanel));
            if (childPanels.Count > 0)
                panels.AddRange(childPanels);
            else
                panels.Add(source);
            foreach (IAcadObject panel in panels)
            {
                foreach (OpsSlotSocket socket in panel.GetChildren<OpsSlotSocket>(typeof(OpsSlotSocket)))
                {
                    // Matching uses each socket's database link type, not the socket's own name or
                    // number.
                    if (socket.Db.LinkType == socketType)
                        result.Add(socket);
                }
            }
            return result;
        }

        /// <summary>
        /// Возвращает все socketout
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static List<OpsSlotSocket> GetMasterSlotSockets(this IBusDevice source)
        {
            List<OpsSlotSocket> result = new List<OpsSlotSocket>();
            // A null device yields an empty list rather than an exception.
            if (source == null) return result;
            List<ScsPanel> panels = source.GetChildren<ScsPanel>(typeof(ScsPanel));
            //Для устройства с очагами добавляем слоты из очагов
            if (panels.Count > 0)
            {
                foreach (ScsPanel panel in panels)
                {
                    result.AddRange(GetValue(panel));
                }
            }
            else
            {
                result.AddRange(GetValue(source));
            }
            return result;
        }

        /// <summary>
        /// Collects the OpsSlotSocket children flagged IsSlotMaster and returns them as a list.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<OpsSlotSocket> GetValue(IAcadObject source)
        {
            return source.GetChildren<OpsSlotSocket>(typeof(OpsSlotSocket))
                         .Where(slot => slot.IsSlotMaster)
                         .ToList();
        }
    }
}
