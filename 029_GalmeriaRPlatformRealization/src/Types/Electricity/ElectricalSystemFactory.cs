/*
 * Recognises wrapped elements whose Revit element is an electrical system and wraps them as the
 * platform's electrical system.
 */
using Autodesk.Revit.DB.Electrical;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Electricity;
using Galmeria.RPlatform.Realization.General;

namespace Galmeria.RPlatform.Realization.Types.Electricity
{
	internal sealed class ElectricalSystemFactory : IElectricalSystemFactory
	{
		#region IElectricalSystemFactory Members

		public bool IsSuitable(IRevitElement revitElement)
		{
			return ((RevitElement)revitElement).Element is Autodesk.Revit.DB.Electrical.ElectricalSystem;
		}

		public IElectricalSystem Create(IRevitElement revitElement)
		{
			Guard.ThrowIf.Argument.IsNull(revitElement, "revitElement");
			// Create does not check suitability itself. For any other element the cast throws, so
			// IsSuitable must be called first.
			return new ElectricalSystem((Autodesk.Revit.DB.Electrical.ElectricalSystem)((RevitElement)revitElement).Element);
		}

		#endregion
	}
}
