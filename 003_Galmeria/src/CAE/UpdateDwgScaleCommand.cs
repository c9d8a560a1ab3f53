using System;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Studio.Core;
using Galmeria.Studio.Solution;

namespace Galmeria.CAE
{
	/// <summary>
	/// Команда обновления масштаба в чертеже.
	/// </summary>
	public class UpdateDwgScaleCommand : ICommand
	{
		#region Свойства
		/// <summary>
		/// Команду можно запустить?
		/// </summary>
		public virtual bool Supported
		{
            get
            {
                // Reading the active document can throw when no studio state exists yet; the
                // command is then reported as unsupported.
                try
                {
                    return CaeApplication.Studio.ActiveDocument != null
                        && CaeApplication.Studio.ActiveDocument.Object is Plan;
                }
                catch
                {
                    return false;
                }
            }
		}

		/// <summary>
		/// Команда доступна?
		/// </summary>
		public virtual bool Enabled
		{
		    get
		    {
		        if (!Supported)
		        {
		            return false;
		        }
		        Plan planDoc = DwgDoc;
		        if (planDoc == null)
		        {
		            return false;
		        }

                // cur paper name == plan name
                string paperName = AcadServices.Database.getCurrentPaperName();

                // The command is enabled only when the current paper in the drawing is this plan's
                // own DWG, because the scale is written to that paper.
                if (paperName != planDoc.DwgPath)
                {
		            return false;
                }

		        return true;
		    }
		}

		public virtual object Target
		{
            get { return CaeApplication.Studio.ActiveDocument.Object; }
			// The setter is empty, so the target always follows the active document.
			set {}
		}

		/// <summary>
		/// Приведение таргета к стандартному типу.
		/// </summary>
		public Plan DwgDoc
		{
            get { return (Target as Plan); }
		}

		/// <summary>
		/// Доступ к текущему проекту.
		/// </summary>
		public IProject Project
		{
            get { return CaeApplication.Studio.ActiveProject; }
		}
		#endregion
        #region Public Events

        public static event EventHandler WoScaleUpdated;

        #endregion 
		#region Методы
		/// <summary>
		/// Выполнить команду.
		/// </summary>
		public void Do()
		{
            Plan currentDwgDoc = DwgDoc;
            // The paper data is reloaded first so that the scale checks below use current values
            // rather than cached ones.
            currentDwgDoc.LoadPaperData();
			// Не проставляем масштаб на бумаге, если масштаб не корректен.
			if (currentDwgDoc.AcadScale <= 0)
			{
				return;
			}

			// Не проставляем масштаб на бумаге, если масштаб не корректен.
			if (currentDwgDoc.PaperScale <= 0)
			{
				return;
			}

            // Получить ID WO бумаги.
            int paperId = AcadServices.Project.getPaperId(currentDwgDoc.DwgPath);
            // A negative id means the paper was not found in the project, and nothing is changed.
            if (paperId < 0)
            {
                return;
            }

			// Выставить масштаб на бумаге для WO.
            AcadServices.GraphIterator.changeWoScaleFactor(paperId, currentDwgDoc.PaperScale, currentDwgDoc.AcadScale);
            // The sender is the boxed paper id, not this command, so handlers must cast the sender
            // to int.
            if (WoScaleUpdated != null)
            {
                WoScaleUpdated(paperId, EventArgs.Empty);
            }
		}
		#endregion
	}
}
