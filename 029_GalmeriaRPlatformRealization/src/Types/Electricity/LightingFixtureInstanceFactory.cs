/*
 * Accepts a wrapped element only if it is a family instance whose MEP model is a lighting device
 * or a lighting fixture, and wraps it as a lighting fixture instance.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Electricity;
using Galmeria.RPlatform.Realization.General;

namespace Galmeria.RPlatform.Realization.Types.Electricity
{
	internal sealed class LightingFixtureInstanceFactory : ILightingFixtureInstanceFactory
	{
		#region ILightingFixtureInstanceFactory Members

		public bool IsSuitable(IRevitElement revitElement)
		{
			var fi = ((RevitElement)revitElement).Element as FamilyInstance;
			return fi != null && (fi.MEPModel is LightingDevice || fi.MEPModel is LightingFixture);
		}

		public ILightingFixtureInstance Create(IRevitElement revitElement)
		{
			Guard.ThrowIf.Argument.IsNull(revitElement, "revitElement");
			// The cast throws for elements that are not family instances, so IsSuitable must be
			// called first.
			return new LightingFixtureInstance((FamilyInstance)((RevitElement)revitElement).Element);
		}

		#endregion
	}
}
