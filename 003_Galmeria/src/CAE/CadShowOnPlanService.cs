/*
 * Shows a set of drawing objects to the user by switching to the paper of the first object,
 * zooming to the objects, highlighting them in a configured colour and waiting for Enter before
 * clearing the highlight. The node-based overload collects the nodes' ids and delegates to the
 * id-based one, which does all the work.
 */
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.ModuleBase;
using Galmeria.Settings;
using Galmeria.Utils;
using AcadObject = Galmeria.Acad.AcadObject;

namespace Galmeria.CAE
{
	public class CadShowOnPlanService : CwComponent
	{
		public void ShowObjects(List<GlobalId> objectsIds)
		{
			if (objectsIds == null || objectsIds.Count == 0)
			{
				return;
			}
			// The link service is asked to check events and end the current command before the
			// paper is switched.
			AcadServices.LinkService.checkEvents();
			AcadServices.LinkService.commandEnded();
			// The first id alone decides the paper. For example, with ids on papers 3, 3 and 5,
			// paper 3 is shown and only the two ids on paper 3 are zoomed to.
			int objectPaperId = objectsIds[0].paperId;
			string objectPaperName = AcadServices.Project.getPaperName(objectPaperId);

			AcadServices.Project.showPaper(objectPaperName);
			int curPaperId = AcadServices.Database.getCurrentPaperId();

			// If the paper did not become current after showPaper, nothing is locked, zoomed or
			// highlighted.
			if (curPaperId != objectPaperId)
			{
				return;
			}
			try
			{
				AcadServices.Documents.lockCurDoc();

				// A default colour from settings falls back to red.
				CwColor color = CaeModule.SettingsService.GetColor(ColorTypes.RED_ERR_OBJS);
				if (color == default(CwColor))
				{
					color = CwColors.Red;
				}

				// Ids are resolved to object ids, and those that resolve to a null id are dropped
				// before zooming.
				ObjectId[] objIds = objectsIds.Where(id => id.paperId == curPaperId)
					.Select(id => ArxService.getObjectIdByGlobalId(id))
					.Where(objId => !objId.IsNull).ToArray();

				AcadServices.Selection.zoomObjects(objIds);
				AcadServices.HighlightService.hightlightObjects(objectsIds.ToArray(), color);

				// This blocks until the user responds. The finally block unlocks the document even
				// if waiting or highlighting throws.
				AcadServices.HighlightService.waitUserResponce("Для продолжения нажмите <Enter>");

				if (CaeApplication.CurProject != null)
				{
					AcadServices.HighlightService.unhightlightAll();
				}
			}
			finally
			{
				AcadServices.Documents.unlockCurDoc();
			}
		}

		public void ShowObjects(IEnumerable<AcadNode> objects)
		{
			if (objects == null)
			{
				return;
			}
			List<GlobalId> ids = new List<GlobalId>();
			ids.AddRange(objects.Select(obj => obj.AcId));
			if (ids.Count == 0)
			{
				return;
			}
			ShowObjects(ids);
		}
	}
}
