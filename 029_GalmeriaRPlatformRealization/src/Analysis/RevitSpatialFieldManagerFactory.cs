/*
 * Singleton factory, reached through Instance because the constructor is private, that wraps the
 * Revit spatial field manager of a view. Each Revit manager is paired with one
 * SpatialFieldPrimitiveManager, remembered by the manager's element id. Repeated calls for the
 * same view return new RevitSpatialFieldManager wrappers that share that primitive manager.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB.Analysis;
using Guard;

using Galmeria.RBim.RPlatform.Analysis;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.General;
using RevitView = Galmeria.RPlatform.Realization.General.RevitView;

namespace Galmeria.RPlatform.Realization.Analysis
{
    /// <summary>
    /// Provides methods for creation and obtaining SpatialFieldManager objects.
    /// </summary>
    public sealed class RevitSpatialFieldManagerFactory : ISpatialFieldManagerFactory
    {
        /// <summary>
        /// Entries are added and replaced but never removed, and they live as long as the
        /// singleton.
        /// </summary>
        private readonly Dictionary<Autodesk.Revit.DB.ElementId, SpatialFieldPrimitiveManager> _primitiveManagers;

        private RevitSpatialFieldManagerFactory()
        {
            _primitiveManagers =
                new Dictionary<Autodesk.Revit.DB.ElementId, SpatialFieldPrimitiveManager>();
        }

        public ISpatialFieldManager GetOrCreateSpatialFieldManager(IRevitView revitView, 
            int numberOfMeasurements)
        {
            Guard.ThrowIf.Argument.IsNull(revitView, nameof(revitView));

            // This is null when the view has no spatial field manager yet.
            var mWallSpatialFieldManager = SpatialFieldManager.GetSpatialFieldManager(((RevitView) revitView).View);

            if (mWallSpatialFieldManager != null)
            {
                // A manager that was not created through this factory instance gets a new primitive
                // manager on first use.
                if (!_primitiveManagers.TryGetValue(mWallSpatialFieldManager.Id, out var existingPrimitiveManager))
                {
                    existingPrimitiveManager = new SpatialFieldPrimitiveManager();
                    _primitiveManagers.Add(mWallSpatialFieldManager.Id, existingPrimitiveManager);
                }

                return new RevitSpatialFieldManager(mWallSpatialFieldManager, existingPrimitiveManager);
            }

            // numberOfMeasurements is used only here. It has no effect when the view already has a
            // manager.
            var wallSpatialFieldManager =
                SpatialFieldManager.CreateSpatialFieldManager(((RevitView) revitView).View, numberOfMeasurements);
            var primitiveManager = new SpatialFieldPrimitiveManager();
            // Any entry left under the same id is dropped so the new manager starts with a fresh
            // primitive manager. Without this, Add would throw on the duplicate key.
            if (_primitiveManagers.ContainsKey(wallSpatialFieldManager.Id))
            {
                _primitiveManagers.Remove(wallSpatialFieldManager.Id);
            }

            _primitiveManagers.Add(wallSpatialFieldManager.Id, primitiveManager);

            return new RevitSpatialFieldManager(wallSpatialFieldManager, primitiveManager);
        }

        public static RevitSpatialFieldManagerFactory Instance { get; } = new RevitSpatialFieldManagerFactory();
    }
}
