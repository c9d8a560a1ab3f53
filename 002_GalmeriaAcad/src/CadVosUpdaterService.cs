/*
 * Calls UpdateStructure on each IDynamicStructure node of a net, then saves the modified objects
 * once. Nodes are gathered first, so no update runs while net.Nodes is being enumerated.
 */
using System.Collections.Generic;
using Galmeria.Common.Nets;
using Galmeria.ModuleBase;

namespace Galmeria.Acad
{
	public class CadVosUpdaterService : CwComponent
	{
		public void UpdateNet(AcadNet net)
		{
			List<IDynamicStructure> dynamicStructrures = new List<IDynamicStructure>();
			foreach (Galmeria.Common.Nets.INode node in net.Nodes)
			{
				if (node is IDynamicStructure)
				{
					dynamicStructrures.Add(node as IDynamicStructure);
				}
			}
			foreach (IDynamicStructure obj in dynamicStructrures)
			{
				obj.UpdateStructure();
			}
			net.SaveMeModifiedObjects();
		}
	}
}
