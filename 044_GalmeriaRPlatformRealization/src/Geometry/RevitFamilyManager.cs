/*
 * Wraps a Revit FamilyManager to add, check and set family parameters and to add family types.
 * Parameters are looked up either by shared external definition or by name.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.General;

namespace Galmeria.RPlatform.Realization.Geometry
{
	internal sealed class RevitFamilyManager : IRevitFamilyManager
	{
		public FamilyManager FamilyManager { get; }

		/// <summary>
		/// Read live from the wrapped manager, so the count reflects types added through NewType.
		/// </summary>
		public int TypesCount => FamilyManager.Types.Size;
		public RevitFamilyManager(FamilyManager revitFamilyManager)
		{
			Guard.ThrowIf.Argument.IsNull(revitFamilyManager, nameof(revitFamilyManager));
			FamilyManager = revitFamilyManager;
		}

		public void AddTextParameter(string parameterName, bool isInstance)
		{
			Guard.ThrowIf.Argument.IsNull(parameterName, nameof(parameterName));
			// The text parameter is created with the INVALID group, so no specific built-in group
			// is assigned.
			FamilyManager.AddParameter(parameterName, BuiltInParameterGroup.INVALID, ParameterType.Text, isInstance);
		}

		public bool ParameterExists(IRevitExternalDefinition externalDefinition)
		{
			// externalDefinition must be the platform's RevitExternalDefinition wrapper, or the
			// cast throws.
			return FamilyManager.get_Parameter(((RevitExternalDefinition) externalDefinition).ExternalDefinition) is not null;
		}

		public bool ParameterExists(string parameterName)
		{
			Guard.ThrowIf.Argument.IsNull(parameterName, nameof(parameterName));
			return FamilyManager.get_Parameter(parameterName) is not null;
		}

		public void Set(IRevitExternalDefinition externalDefinition, double value)
		{
			// The lookup result goes straight to Set, so the parameter must already exist; check
			// ParameterExists first.
			var parameter = FamilyManager.get_Parameter(((RevitExternalDefinition) externalDefinition).ExternalDefinition);
			FamilyManager.Set(parameter, value);
		}

		public void Set(string parameterName, string value)
		{
			Guard.ThrowIf.Argument.IsNull(parameterName, nameof(parameterName));
			Guard.ThrowIf.Argument.IsNull(value, nameof(value));

			var parameter = FamilyManager.get_Parameter(parameterName);
			FamilyManager.Set(parameter, value);
		}

		public void NewType(string name)
		{
			Guard.ThrowIf.Argument.IsNull(name, nameof(name));
			FamilyManager.NewType(name);
		}
	}
}
