/*
 * Loads project settings from a new document, changes them through the view model, saves them
 * inside a transaction and loads them back with a fresh service. The view model is built on the
 * loaded settings object, and that same object is passed to Save. Its changes therefore reach the
 * document only if they were written into that object.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.ProjectSettings.Command;
using Galmeria.RBim.ProjectSettings.ExtractModelSetting;
using Galmeria.RPlatform.Realization.General;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace Galmeria.RBim.Tests.Exchange
{
    public class ProjectSettingsTests
    {
        [Fact]
        public void SettingsChangedInTheViewModelAreSavedToTheDocumentAndReadBack()
        {
            var document = new Document(new Application());
            var revitDocument = new RevitDocument(document);
            var service = new ProjectSettingsService();
            var settings = service.Load(revitDocument);
            var viewModel = new ProjectSettingsViewModel(settings);
            // A new document starts with Room as the spatial element type.
            Assert.Equal(SpatialElementTypeUtils.GetString(SpatialElementType.Room), viewModel.SelectedSpatialElementType);

            viewModel.FamiliesFolder = "/families";
            viewModel.SelectedSpatialElementType = SpatialElementTypeUtils.GetString(SpatialElementType.Space);
            viewModel.IncludeGraphicElements = false;
            // Save runs inside a started transaction because Revit only allows document changes
            // within one.
            using (var transaction = new Transaction(document, "settings"))
            {
                transaction.Start();
                service.Save(revitDocument, settings);
                transaction.Commit();
            }

            // A new service instance does the loading, so the values must come from the document
            // rather than from the first service.
            var saved = new ProjectSettingsViewModel(new ProjectSettingsService().Load(revitDocument));
            Assert.Equal("/families", saved.FamiliesFolder);
            Assert.Equal(SpatialElementType.Space, SpatialElementTypeUtils.GetTypeByString(saved.SelectedSpatialElementType));
            Assert.False(saved.IncludeGraphicElements);
            // After loading, the choices list holds two types.
            Assert.Equal(2, saved.SpatialElementTypes.Count);
        }
    }
}
