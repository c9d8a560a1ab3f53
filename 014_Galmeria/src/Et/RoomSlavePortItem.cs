/*
 * Wraps one port AcadObject as a tree item whose text, colour and image follow that object. Build
 * fills the display and subscribes to the object's ObjectChanged event. Each change refreshes the
 * text and is passed on to a RoomSlaveItem parent. Free removes the subscription, so Build and
 * Free are called as a pair.
 */
using Galmeria.Utils;
using Galmeria.Studio.Tree;
using System;

using Galmeria.Acad;
using Galmeria.CAE;

namespace Galmeria.Et
{
    // Внутренний класс - описывает включение/выключение какого-то ROOM порта в систему
    internal class RoomSlavePortItem : Item
    {

        public RoomSlavePortItem(AcadObject roomSlavePort)
        {
            _roomSlavePort = roomSlavePort;
        }

        public void Build()
        {
            SetText();

			Image = _roomSlavePort.Image;

            // The delegate is kept in a field so that Free can unsubscribe this same instance.
            _objectChanged = OnAcadObjectChanged;
            _roomSlavePort.ObjectChanged += _objectChanged;
        }

        private void SetText()
        {
            var slave = _roomSlavePort as IPortSlave;
            if (slave != null)
            {
                TextColor = slave.TextColor;
                Text = slave.SlaveName;
            }
            else
                Text = _roomSlavePort.TitleName;
        }

        private void OnAcadObjectChanged(object sender, EventArgs e)
        {
            SetText();
            var item = Parent as RoomSlaveItem;
            if (item != null)
                item.OnObjectChanged(sender, e);
        }

        public void Free()
        {
            _roomSlavePort.ObjectChanged -= _objectChanged;
        }

        private EventHandler _objectChanged;
        private AcadObject _roomSlavePort;

        #region Property
        // Соотвествующий ROOM порт
		public AcadObject RoomSlavePort
		{
			get { return _roomSlavePort; }
			// Replacing the port here does not move the event subscription made by Build.
			set { _roomSlavePort = value; }
		}		
		#endregion
	}
}
