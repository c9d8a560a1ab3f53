using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.CAE.ChecksLib.Checks;
using Galmeria.Data;
using Galmeria.OPS.CheckModule;
using Galmeria.Studio.Attributes;
using Galmeria.WC;

namespace Galmeria.OPS
{
	/// <summary>
	/// The project of the OPS/SCS line that the Studio offers: its name is the one CaeApplication.ValidateProject accepts
	/// for a project file under the SCS application.
	/// </summary>
	[Project("СКС", "САПР", FileExt = new[] { "prj" })]
	public class OpsScsProject : CaeOpsScsProject
	{
		private IDataSource _activeSource;

		/// <summary>
		/// The project's database is an OPS database: the OPS catalogue, which includes 014's cabling catalogue.
		/// </summary>
		protected override System.Type DataBaseType
		{
			get { return typeof(OpsDataBase); }
		}

		/// <summary>
		/// The project's database becomes the active source of its data assembly; without one, the source it made
		/// active is reset.
		/// </summary>
		protected override void SetActiveDataBase(IDataSource dbSource)
		{
			AddIn.SetActiveSource(dbSource, _activeSource == null ? null : _activeSource.DataAssembly);
			_activeSource = dbSource;
		}

		/// <summary>
		/// The checks of the line: the room checks, the canal filling check, the one-plane check of traces and rooms, the
		/// trace geometry check, the check of the traces coming to the vertical objects and the far link check.
		/// </summary>
		public override List<CaeBaseCheck> RunChecks(bool isSilentMode, AcadNet net = null, bool isShowOnPlanBtn = true)
		{
			return RunChecker(isSilentMode, new List<CaeBaseCheck> { new WcRoomCheck(), new WcCheckCanalFilling(),
				new CaeOnePlaneCheck(), new CaeTrace180TurnCheck(), new CaeObjectConnectedWithTraceCheck(), new WcCheckFarLink() }, net, isShowOnPlanBtn);
		}
	}
}
