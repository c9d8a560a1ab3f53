using Galmeria.Acad;
using Galmeria.Studio.Tree;
using Galmeria.CAE;

namespace Galmeria.CAE.AttacherComponent
{
	public class PortMasterNode : NodeBase
	{

		public PortMasterNode(IPortArchitecture portPart)
		{
			// 1) устанавливем точный тайтл в зависимости от того какой интерфейс поддерживает обьект
			RealObj = portPart as AcadObject;
			if (RealObj != null)
			{
				Text = RealObj.TitleName;
				Image = RealObj.Image;
			}
			else
			{
				IPort port = portPart as IPort;
				if (port != null)
				{
					Text = port.GetPortName();
					Image = port.Image;
				}
			}
			/// 2) строим детей, если текущий обьект имеет соответствующий интерфейс.
			if (portPart is IPortMaster)
				BuildChildren(portPart as IPortMaster);
		}

		// построение детей строим как на соответствующий список портов.
		protected void BuildChildren(IPortMaster portMaster)
		{
			if (portMaster == null)
				return;

			foreach (IPort port in portMaster.PortList)
			{
				// Ports marked IAttacherViewDisableObj are hidden, along with their whole subtree,
				// because recursion happens through the constructor.
				if (port is IAttacherViewDisableObj)
					continue;
				PortMasterNode item = new PortMasterNode(port);
				Children.Add(item);
			}
		}
	}
}
