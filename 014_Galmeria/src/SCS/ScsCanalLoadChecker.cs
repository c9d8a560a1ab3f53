/*
 * Subscribes to AcadNet.OnLoadObjects at initialisation. After a net loads, it finds each vertical
 * cable object that has no ScsCanal child and gives it a new canal named "Канал", then saves that
 * object.
 */
using System.Collections.Generic;

using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Common.Nets;
using Galmeria.Electrica;
using Galmeria.ModuleBase;

namespace Galmeria.SCS
{
	public class ScsCanalLoadChecker : CwComponent
	{
		public override int initialize()
		{
			AcadNet.OnLoadObjects += OnLoadObjects;
			return base.initialize();
		}

		private void OnLoadObjects(object sender, System.EventArgs args)
		{
			AcadNet obgData = sender as AcadNet;
			if(obgData == null)
				return ;

			// Objects are gathered first and changed only after the scan of obgData.Nodes ends.
			List<ScsVerticalCableObject> noCanals = new List<ScsVerticalCableObject>();
			
			foreach (Node node in obgData.Nodes)
			{
				var item = node as ScsVerticalCableObject;
				if(item == null)
					continue;
				
				var can = item.GetChild<ScsCanal>(typeof(ScsCanal));
				if (can == null)
				{
					noCanals.Add(item);
				}
			}

			foreach (var item in noCanals)
			{
				this.AddCanal(item);
			}
		}

		private void AddCanal(ScsVerticalCableObject coIter)
		{
			try
			{
				// Paper space objects switch the database around the change, and the finally block
				// restores it.
				if (coIter.AcId.paperId > 0)
					AcadServices.Database.setDataBase(coIter.AcId.paperId);

				var canal = DoCreator.Create(typeof(ScsCanal)) as ScsCanal;
				canal.CabelCanalName = "Канал";
				canal.TitleName = canal.CabelCanalName;

				coIter.AddChild(canal);
				coIter.Save();
			}
			finally
			{
				if (coIter.AcId.paperId > 0)
					AcadServices.Database.remDataBase();
			}
		}
	}
}
