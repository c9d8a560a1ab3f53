/*
 * Wraps a bus device reached through a slot socket as a point in the bus tree and walks that
 * device's box links one link per call. The constructor takes the device that owns the slot socket
 * as MainObject and records it in BoxPointItem's routed list. GetNextObjcet returns the Master end
 * of the first link not yet routed, and remembers that end's parent contact group in
 * NextContactGroup. It looks first among the device's own OpsBoxLink children, then, for control
 * devices, among the slot socket's links. Each returned link is marked routed, so repeated calls
 * move through the links until none remain and null is returned.
 */
namespace Galmeria.OPS.BusBuilder
{
    using System;
    using Galmeria.OPS.Box;
    using Galmeria.SCS;

    public class BusPointItem : PointItem
    {
        private OpsSlotSocket _slotSocket;

        public BusPointItem(OpsSlotSocket slotSocket, ScsCord cord)
        {
            if (slotSocket != null)
            {
                this._slotSocket = slotSocket;
                if (slotSocket.MainAcadNodeOwner is IBusDevice)
                {
                    this.Text = (slotSocket.MainAcadNodeOwner as IBusDevice).ToString();
                }
                // MainObject comes from the socket's owner cast to IBusDevice, and that object is
                // then added to BoxPointItem.RoutedList.
                this.MainObject = _slotSocket.MainAcadNodeOwner as IBusDevice;
                //路由至此
                BoxPointItem.RoutedList.Add(MainObject);
            }
        }

        public OpsSlotSocket SlotSocket
        {
            get
            {
                return this._slotSocket;
            }
            set
            {
                this._slotSocket = value;
            }
        }

        public override System.Enum Image
        {
            get
            {
                // A socket without a parent gives no image; otherwise the parent's image is shown.
                if (SlotSocket.ParentObject == null)
                {
                    return null;
                }
                return SlotSocket.ParentObject.Image;
            }
        }

        public override string Text
        {
            get
            {
                return MainObject.TitleName;
            }
        }

        /// <summary>
        /// Only GetNextObjcet sets this, and it keeps its last value when a call returns null. It
        /// is null when the Master's parent is not an OpsBoxContactGroup.
        /// </summary>
        public OpsBoxContactGroup NextContactGroup { get; private set; }

        /// <summary>
        /// 获取器件下接线盒连线的末端点
        /// 已经被遍历的连线不再遍历
        /// </summary>
        /// <returns></returns>
        public override object GetNextObjcet()
        {
            var links = MainObject.GetChildren<OpsBoxLink>(typeof(OpsBoxLink));
            foreach (var link in links)
            {
                if (!link.IsRouted && link.Master != null)
                {
                    // The flag is set before returning, so later calls skip this link, and a link
                    // with no Master is never returned.
                    link.IsRouted = true;//让连线路由一次
                    //若有连线则返回 连线末尾
                    NextContactGroup = link.Master.ParentObject as OpsBoxContactGroup;
                    return link.Master;
                }
            }
            //若是控制器件 检测插槽连接的连线
            if (MainObject is IControlDevice)
            {
                // Slot socket links are reached only when none of the device's own links is left
                // unrouted with a Master.
                var slotLinks = SlotSocket.GetChildren<OpsBoxLink>(typeof(OpsBoxLink));
                foreach (var link in slotLinks)
                {
                    if (!link.IsRouted && link.Master != null)
                    {
                        link.IsRouted = true;
                        NextContactGroup = link.Master.ParentObject as OpsBoxContactGroup;
                        return link.Master;
                    }
                }
            }
            //若没有连线 被路由过的不再遍历 不再递归
            return null;
        }
    }
}
