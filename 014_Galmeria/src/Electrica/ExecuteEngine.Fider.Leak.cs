using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Common.Nets;
using Galmeria.ModuleBase;

namespace Galmeria.Electrica
{
	///<summary>
	/// Класс вычисляет ток утечки для линий
	///</summary>
	public class ElLeakICalculator : CwComponent
	{
		///<summary>
		///Вычислить ток утечки фидеров сети
		///</summary>
		public void CalculateLeakI(AcadNet net)
		{
			// One list is shared by every iterator in the net, so a feeder handled once is seen by
			// later passes.
			var completedFiders = new List<CaeFider>();
			foreach (Node n in net.Nodes)
			{
				var fidersShell = n as IFidersShell;
				if (fidersShell != null)
				{
					foreach (CaeFider outFider in fidersShell.InputFiders)
					{
						var leakIterator = new ElShellLeakIIterator(completedFiders);
						// Each input feeder starts a pass with no parent.
						leakIterator.DoPass(outFider, null);
					}
				}
			}
		}

	}
}
