/*
 * Tests of the platform wrappers over the Revit API element, parameter, view, schedule and
 * geometry types. Each test builds a Document directly on a new Application, adds elements and
 * sets values inside a committed Transaction, then reads them back through RevitDocument,
 * RevitElement and the factories. The checks cover parameter lookup by built-in id, by name and by
 * GUID; a failed shared-parameter write reported through TaskDialog; reuse of an existing spatial
 * field manager; the category name of an element without a category; planar-face geometry;
 * schedule format options; and shape appending.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.UI;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Analysis;
using Galmeria.RPlatform.Realization.General;
using Galmeria.RPlatform.Realization.Geometry;
using Application = Autodesk.Revit.ApplicationServices.Application;
using StorageType = Autodesk.Revit.DB.StorageType;

namespace Galmeria.RBim.Tests.RevitLine
{
    public class RealizationTests
    {
        /// <summary>
        /// Identifies the shared parameter Load; the same value is used to create it and to look it
        /// up, so the two must match.
        /// </summary>
        private static readonly Guid SharedGuid = new Guid("9E5F6C2B-8F0A-4C52-A6D2-3A3C7C1B0E11");

        /// <summary>
        /// Builds a document holding one categorised wall with the built-in Mark and the shared
        /// Load parameters, and returns it through the platform lookup. The out document lets a
        /// test inspect the raw element behind the wrapper.
        /// </summary>
        private static IRevitElement CreateWall(out Document document)
        {
            document = new Document(new Application());
            var wall = document.Add(new Wall { Name = "Wall 1", Category = new Category(BuiltInCategory.OST_Walls, "Walls") });
            var mark = wall.AddParameter(new Parameter(new InternalDefinition("Mark", BuiltInParameter.ALL_MODEL_MARK), StorageType.String));
            var load = wall.AddParameter(new Parameter(new ExternalDefinition("Load", SharedGuid), StorageType.Double));
            // Parameter values are changed inside a started transaction, as the Revit API requires
            // for model changes.
            using (var transaction = new Transaction(document, "fill"))
            {
                transaction.Start();
                mark.Set("W-1");
                load.Set(2.5);
                transaction.Commit();
            }

            var revitDocument = new RevitDocument(document);
            // The wall is fetched by its integer id through RevitDocument, so later reads go
            // through the platform interfaces rather than the raw wall.
            return revitDocument.GetElement(new RevitElementId(wall.Id.IntegerValue));
        }

        [Fact]
        public void ElementParametersAreReadThroughThePlatformInterfaces()
        {
            var element = CreateWall(out _);
            var markId = element.Document.Application.BuiltInParameters.AllModelMark;

            // The same wall is read three ways: by built-in id, by name and by GUID; the name
            // order follows the order the parameters were added.
            Assert.Equal("W-1", element.GetParameter(markId).AsString());
            Assert.Equal(markId, element.GetParameter("Mark").Definition.BuiltInParameterId);
            Assert.Equal(2.5, element.GetParameter(SharedGuid).AsDouble());
            Assert.Equal(new[] { "Mark", "Load" }, element.Parameters.Select(p => p.Name));
            Assert.Equal("Walls", element.CategoryName);
        }

        [Fact]
        public void SettingAMissingSharedParameterReportsTheMessageInsteadOfThrowing()
        {
            var element = CreateWall(out var document);
            // Shown is cleared first, so the check below sees only the messages from this call.
            TaskDialog.Shown.Clear();

            // The GUID belongs to no parameter of the wall, so the write cannot find its target.
            element.SetParameter(Guid.NewGuid(), "Параметр не найден", 1.0);

            Assert.Contains(TaskDialog.Shown, shown => shown.EndsWith("Параметр не найден"));
            // The raw Load value is still 2.5, so the failed write touched nothing.
            Assert.Equal(2.5, document.GetElement(new ElementId(element.Id.Id)).get_Parameter(SharedGuid).AsDouble());
        }

        [Fact]
        public void AFieldManagerMadeOutsideTheFactoryIsReturnedForItsView()
        {
            var document = new Document(new Application());
            document.ActiveView = document.Add(new View { Name = "View 1" });
            using (var transaction = new Transaction(document, "field"))
            {
                transaction.Start();
                // The manager is made directly, without the factory, and the same count 1 is
                // passed to both.
                SpatialFieldManager.CreateSpatialFieldManager(document.ActiveView, 1);
                transaction.Commit();
            }

            // The factory must hand back the manager already on the view rather than fail.
            Assert.NotNull(RevitSpatialFieldManagerFactory.Instance.GetOrCreateSpatialFieldManager(new RevitDocument(document).ActiveView, 1));
        }

        [Fact]
        public void AnElementWithoutCategoryHasNoCategoryName()
        {
            var document = new Document(new Application());

            // A wall added without a Category yields null instead of throwing.
            Assert.Null(new RevitElement(document.Add(new Wall { Name = "Wall 1" })).CategoryName);
        }

        [Fact]
        public void APlanarFaceInAnElementsGeometryIsGivenAsAPlanarFace()
        {
            var document = new Document(new Application());
            var wall = document.Add(new Wall { Name = "Wall 1", Geometry = new GeometryElement(new[] { new PlanarFace() }) });

            // The single face in the geometry must come back as the platform's planar-face type.
            Assert.IsAssignableFrom<Galmeria.RBim.RPlatform.Geometry.IPlanarFace>(new RevitElement(wall).GetGeometry().Single());
        }

        [Fact]
        public void AScheduleFieldGivesBackTheFormatOptionsItWasGiven()
        {
            var document = new Document(new Application());
            document.Add(new ViewSchedule { Name = "Schedule" });
            // A Count field is added to the document's only schedule.
            var field = new RevitDocument(document).ViewSchedules.Single().Definition.AddField(RevitScheduleFieldType.Count);
            var options = field.GetFormatOptions();
            options.Accuracy = 0.5;
            field.SetFormatOptions(options);

            // The accuracy written through SetFormatOptions is read back unchanged.
            Assert.Equal(0.5, field.GetFormatOptions().Accuracy);
        }

        [Fact]
        public void AppendingTwoLinesToADirectShapeAddsEachOnce()
        {
            var document = new Document(new Application());
            var revitDocument = new RevitDocument(document);
            var lines = revitDocument.GeometryFactory.LineFactory;
            using (var transaction = new Transaction(document, "shape"))
            {
                transaction.Start();
                // The category id is the integer value of the generic-model built-in category.
                var shape = new DirectShapeFactory().CreateElement(revitDocument, new RevitElementId((int)BuiltInCategory.OST_GenericModel));
                // Two bound lines from the origin, one along X and one along Y.
                shape.AppendShape(new[] { lines.CreateBound(new Point3D(0, 0, 0), new Point3D(1, 0, 0)), lines.CreateBound(new Point3D(0, 0, 0), new Point3D(0, 1, 0)) });
                transaction.Commit();

                // Exactly two geometry entries, so each line was appended once and not repeated.
                Assert.Equal(2, document.GetElement(new ElementId(shape.Id.Id)).get_Geometry(new Options()).Count());
            }
        }
    }
}
