/*
 * Stores JSON-serialised objects in Revit extensible storage, either on the project information or
 * on a given element. This goes through a ProjectInformationExtensibleStorageService subclass
 * keyed by a schema Guid. The same file covers PsLinkService, which keeps element-id caches per
 * linked model together with a group id. Saves run inside InTransaction, which starts and commits
 * a transaction around them. Loads run outside any transaction.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Galmeria.IdConformity;
using Galmeria.RBim.RPlatform.Application;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.General;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace Galmeria.RBim.Tests.RevitLine
{
    public class ExtensibleStorageTests
    {
        /// <summary>
        /// Holds a string and a list, so both a scalar and a collection must survive storage.
        /// </summary>
        public sealed class Settings
        {
            public string Name { get; set; }
            public List<int> Values { get; set; }
        }

        private sealed class SettingsStorage : ProjectInformationExtensibleStorageService<Settings>
        {
            protected override Guid SchemaId => new Guid("0F6C2D0A-3D43-4C1E-9C44-7A1E2B5C9D01");
        }

        private static void InTransaction(Document document, Action action)
        {
            using (var transaction = new Transaction(document, "test"))
            {
                transaction.Start();
                action();
                transaction.Commit();
            }
        }

        [Fact]
        public void JsonObjectIsStoredInAnElementAndInTheProjectInformation()
        {
            var document = new Document(new Application());
            // Add returns the added wall, whose integer id is used to find the same element
            // through RevitDocument.
            var wall = document.Add(new Wall());
            var revitDocument = new RevitDocument(document);
            var element = revitDocument.GetElement(new RevitElementId(wall.Id.IntegerValue));
            var storage = new SettingsStorage();

            InTransaction(document, () =>
            {
                storage.Save(revitDocument, new Settings { Name = "project", Values = new List<int> { 1, 2 } });
                // Saves under the same schema to the project information and to the wall; the
                // asserts show that neither overwrites the other.
                storage.Save(revitDocument, element, new Settings { Name = "wall" });
            });

            Assert.Equal("project", storage.Load(revitDocument).Name);
            Assert.Equal(new[] { 1, 2 }, storage.Load(revitDocument).Values);
            // A fresh storage instance reads the wall's data, so the value comes from the document
            // and not from the saving instance.
            Assert.Equal("wall", new SettingsStorage().Load(revitDocument, element).Name);
        }

        [Fact]
        public void AnElementWithoutStoredDataGivesANewObject()
        {
            var revitDocument = new RevitDocument(new Document(new Application()));

            // With nothing stored, Load returns a new Settings whose Name is null, not a null
            // object.
            Assert.Null(new SettingsStorage().Load(revitDocument).Name);
        }

        [Fact]
        public void AFamilyDocumentHasNoProjectInformationToLoadFrom()
        {
            var familyDocument = new RevitDocument(new Document(new Application(), "Family1", true));

            // Loading from this document throws an ArgumentException or a subclass of it.
            Assert.ThrowsAny<ArgumentException>(() => new SettingsStorage().Load(familyDocument));
        }

        [Fact]
        public void LinkedModelIdCacheIsSavedAndLoaded()
        {
            var document = new Document(new Application());
            var revitDocument = new RevitDocument(document);
            var service = new PsLinkService();
            // Cache layout: linked file name, then a key, then a list of element ids. The test
            // checks that both dictionary levels and the RevitElementId values survive.
            var data = new PsLinkData
            {
                GroupId = new RevitElementId(42),
                IdConformityCaches = new Dictionary<string, Dictionary<string, List<RevitElementId>>>
                {
                    ["Linked.rvt"] = new Dictionary<string, List<RevitElementId>> { ["7"] = new List<RevitElementId> { new RevitElementId(70) } }
                }
            };

            InTransaction(document, () => service.Save(revitDocument, data));
            var loaded = service.Load(revitDocument);

            Assert.Equal(new RevitElementId(42), loaded.GroupId);
            Assert.Equal(new[] { new RevitElementId(70) }, loaded.IdConformityCaches["Linked.rvt"]["7"]);
        }
    }
}
