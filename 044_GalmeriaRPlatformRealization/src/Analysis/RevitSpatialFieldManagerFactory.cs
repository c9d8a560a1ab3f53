/*
 * A single shared factory returns ISpatialFieldManager wrappers for a view. It reuses the view's
 * existing Revit SpatialFieldManager or creates one with the requested number of measurements. A
 * dictionary keyed by Revit manager element id keeps one SpatialFieldPrimitiveManager per manager,
 * so repeated calls for the same view share primitive state. Entries live as long as the singleton
 * and are removed only when a newly created manager's id is already a key.
 */
namespace Galmeria.RPlatform.Realization.Analysis
{
	using System.Collections.Generic;
	using Autodesk.Revit.DB;
	using Galmeria.RBim.RPlatform.Analysis;
	using Galmeria.RBim.RPlatform.General;
	using Galmeria.RPlatform.Realization.General;

	public sealed class RevitSpatialFieldManagerFactory : ISpatialFieldManagerFactory
	{
		private readonly Dictionary<ElementId, SpatialFieldPrimitiveManager> _primitiveManagers;
		public static RevitSpatialFieldManagerFactory Instance { get; } = new RevitSpatialFieldManagerFactory();

		private RevitSpatialFieldManagerFactory()
		{
			_primitiveManagers = new Dictionary<ElementId, SpatialFieldPrimitiveManager>();
		}

		public ISpatialFieldManager GetOrCreateSpatialFieldManager(IRevitView revitView, int numberOfMeasurements)
		{
			Guard.ThrowIf.Argument.IsNull(revitView, nameof(revitView));
			// revitView must be the platform's RevitView, or the cast throws.
			var fieldManager = Autodesk.Revit.DB.Analysis.SpatialFieldManager.GetSpatialFieldManager(((RevitView) revitView).View);
			// An existing manager is looked up by id in the cache; a manager not created
			// through this factory gets a new primitive manager.
			if (fieldManager is not null)
			{
				if (!_primitiveManagers.TryGetValue(fieldManager.Id, out var existingPrimitiveManager))
				{
					existingPrimitiveManager = new SpatialFieldPrimitiveManager();
					_primitiveManagers.Add(fieldManager.Id, existingPrimitiveManager);
				}

				return new RevitSpatialFieldManager(fieldManager, existingPrimitiveManager);
			}

			// numberOfMeasurements is used only here. A manager that already exists keeps its own
			// measurement count.
			var newSpatialFieldManager = Autodesk.Revit.DB.Analysis.SpatialFieldManager.CreateSpatialFieldManager(
				((RevitView) revitView).View, numberOfMeasurements);
			var primitiveManager = new SpatialFieldPrimitiveManager();
			// A stale entry under a reused id is replaced, so the new Revit manager starts with
			// fresh primitive state.
			if (_primitiveManagers.ContainsKey(newSpatialFieldManager.Id))
			{
				_primitiveManagers.Remove(newSpatialFieldManager.Id);
			}

			_primitiveManagers.Add(newSpatialFieldManager.Id, primitiveManager);
			return new RevitSpatialFieldManager(newSpatialFieldManager, primitiveManager);
		}
	}
}
