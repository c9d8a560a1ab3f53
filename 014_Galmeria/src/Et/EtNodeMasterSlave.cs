/*
 * Tree node for a master/slave port object. Build first hooks the change events on Object, which
 * is the slave's owner for a slave and the port object itself otherwise. It then sets the text,
 * colour and icon, and creates one child per port through EtModelNet.CreateEtNodePort. When the
 * node's parent is an EtNodePort, the context menu gains a detach item that removes the object
 * from that port and saves.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using MasterSlaveObject = Galmeria.Acad.AcadMasterSlaveObject;

namespace Galmeria.Et
{
	/// <summary>
	/// Нода дерева объектов, отображающая параметры мастер-ведущего объекта.
	/// </summary>
	[ItemSerializable]
	internal class EtNodeMasterSlave : EtNode
	{
		private IPortMasterSlave _portMasterSlave;
		/// <summary>
		/// Prepended to Text in UpdateText. Setting it does not refresh Text until UpdateText runs
		/// again.
		/// </summary>
		private string _textPrefix = "";

		/// <summary>
		/// Создает ноду.
		/// </summary>
		public EtNodeMasterSlave(IPortMasterSlave portMasterSlave)
		{
			_portMasterSlave = portMasterSlave;
            EtNodeObject = _portMasterSlave;
		}

		/// <summary>
		/// Префикс, добавляемый к заданию.
		/// </summary>
		public string TextPrefix
		{
			get { return _textPrefix; }
			set { _textPrefix = value; }
		}

		/// <summary>
		/// Построение дерева.
		/// </summary>
		public override void Build(List<EtNode> upNodes)
		{
			// The base call comes first so that change events are hooked on Object before the text
			// and children are derived.
			base.Build(upNodes);

			UpdateText();
			
			SetTextColor();

            SetImage();

			BuildChildren(upNodes);
		}

		/// <summary>
		/// Устанавливает цвет текста.
		/// </summary>
		private void SetTextColor()
		{
			// A slave is shown green and a master with ports violet. An object that is both, with
			// a non-empty port list, ends up violet because the second check runs last.
			if (_portMasterSlave is IPortSlave)
			{
				TextColor = CwColors.Green;
			}

			var port = _portMasterSlave as IPortMaster;
			if (port != null && port.PortList.Count != 0)
			{
				TextColor = CwColors.Violet;
			}
		}

        /// <summary> Устанавливает иконку </summary>
        private void SetImage()
        {
            if (_portMasterSlave is IPortSlave)
            {
                Image = (_portMasterSlave as IPortSlave).Image;
            }
        }

		/// <summary>
		/// Рекурсивное построение дочерних нод.
		/// </summary>
		protected override void BuildChildren(List<EtNode> upNodes)
		{
			IPortMaster port = _portMasterSlave as IPortMaster;
			IPortSlave portSlave = _portMasterSlave as IPortSlave;

			// When a slave's owner is an expandable master, the owner's ports are listed instead.
			// For example, an owner with three ports yields up to three children.
			if (portSlave != null &&
               portSlave.SlaveOwner is IPortMaster &&
			   (portSlave.SlaveOwner as IPortMaster).IsPortExpandable)
			{
                port = portSlave.SlaveOwner as IPortMaster;
			}

			if (port != null)
			{
				foreach (IPort port1 in port.PortList)
				{
					EtNodePort etNodePort = EtModelNet.CreateEtNodePort(port1, upNodes);
					// A null result from CreateEtNodePort is skipped, so a port can have no node
					// in the tree.
					if (etNodePort != null)
					{
						Children.Add(etNodePort);
					}
				}
			}

			base.BuildChildren(upNodes);
		}

		/// <summary>
		/// Обновляет текст в дереве.
		/// </summary>
		private void UpdateText()
		{
			string text = string.Empty;

			IPortSlave portSlave = _portMasterSlave as IPortSlave;
			if (portSlave != null)
			{
				text = portSlave.SlaveName;
				// For example, SlaveName "A" with SlaveDbName "B" gives the text "A [B]".
				if (!string.IsNullOrEmpty(portSlave.SlaveDbName))
				{
					text += String.Format(@" [{0}]", portSlave.SlaveDbName);
				}

			    Image = portSlave.Image;
			}
			else
			{
				IPort port = _portMasterSlave as IPort;
				if (port != null)
				{
					text = port.GetPortName();
					Image = port.Image;
				}
				else
				{
					// An object that is neither a slave nor a port is read as an AcadObject title.
					text = (_portMasterSlave as AcadObject).TitleName;
				}
			}

			Text = TextPrefix + text;
		}

		protected override void OnAcadObjectChanged(object sender, EventArgs e)
		{
			base.OnAcadObjectChanged(sender, e);
			// Only the text is refreshed on an object change; the colour, icon and children stay
			// as Build left them.
			UpdateText();
		}

		/// <summary>
		/// Мастер-ведущий объект.
		/// </summary>
		public IPortMasterSlave PortMasterSlave
		{
			get { return _portMasterSlave; }
			set { _portMasterSlave = value; }
		}

		/// <summary>
		/// Отображаемый текст.
		/// </summary>
		public override string ToString()
		{
			return (_portMasterSlave as AcadObject).TitleName;
		}

		/// <summary>
		/// Объект, с которым связана нода.
		/// </summary>
		public override object Object
		{
			get
			{
				if (_portMasterSlave is IPortSlave)
				{
					// For a slave, the events and menu provider come from its owner, not from the
					// slave itself.
					return (_portMasterSlave as IPortSlave).SlaveOwner;
				}

				return _portMasterSlave;
			}
		}

		public EtNodePort EtNodePort
		{
			// Null when the parent is not an EtNodePort, and in that case BuildContextMenu adds no
			// detach item.
			get { return Parent as EtNodePort; }
		}

		protected override List<ContextMenuCommandItem> BuildContextMenu()
		{
			List<ContextMenuCommandItem> menuItems = base.BuildContextMenu();
			if (EtNodePort == null)
			{
				return menuItems;
			}

			ContextMenuCommandItem item = new ContextMenuCommandItem("Отключить")
			{
				ClickDelegate = OnDetachMenuItemClick
			};
			menuItems.Add(item);

			return menuItems;
		}

		private void OnDetachMenuItemClick(MenuItemClickEventArgs eventArgs)
		{
			List<AcadMasterSlaveObject> portMasterSlaveList =
				new List<AcadMasterSlaveObject>();
			portMasterSlaveList.Add(PortMasterSlave as AcadMasterSlaveObject);
			// The single object is removed from the parent port, and SaveAcadNet then persists the
			// modified objects.
			EtNodePort.Port.Remove(portMasterSlaveList);
			SaveAcadNet();
		}
	}
}
