/*
 * Models a main bus segment in a bus chain, built either from a slot socket or directly from a
 * device; its image is taken from the main object, and the next chain object is found by following
 * a link out of the socket.
 */
#region 命名空间引用
using System;
using System.Linq;
using Galmeria.Acad;
using Galmeria.OPS.Box;
using Galmeria.Utils;
#endregion

namespace Galmeria.OPS.BusBuilder
{
    /// <summary>
    /// 母线链路总线段
    /// </summary>
    public sealed class BusMainPointItem : BusPointItem
    {
        #region 构造函数
        public BusMainPointItem(OpsSlotSocket slotSocket)
            : base(slotSocket, null)
        {
        }

        /// <summary>
        /// The base receives no socket here, so GetNextObjcet returns null for device-based items.
        /// </summary>
        public BusMainPointItem(OpsDevice device)
            : base(null, null)
        {
            MainObject = device;
        }
        #endregion

        public override Enum Image
        {
            get
            {
                return MainObject.Image;
            }
        }

        public override object GetNextObjcet()
        {
            if (SlotSocket == null)
                return null;
            foreach (var link in SlotSocket.GetChildren<OpsBoxLink>(typeof(OpsBoxLink)))
            {
                if (link.Master != null && !link.IsReturn)
                {
                    OpsBox wallBox = link.Master.ParentObject as OpsBox;
                    // Only a non-return link's master counts, and only when its parent box lists
                    // this socket among those it serves; the first such master wins.
                    if (wallBox != null && wallBox.GetServeSocketList().Contains(SlotSocket))
                        return link.Master;
                }
            }
            return null;
        }
    }
}
