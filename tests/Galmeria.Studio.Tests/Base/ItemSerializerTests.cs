/*
 * Tests the item serializer's round trip and the mask parser. Settings is marked for saving and
 * has three marked properties and one unmarked one. Entry is a marked child, and Scratch is an
 * unmarked one. Each serializer test builds items, saves them to a file or an XmlWriter, and loads
 * them back with the same ItemSerializer.Serializer. The asserts then show which values and
 * children survive.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using Xunit;

namespace Galmeria.Studio.Tests.Base
{
    public class ItemSerializerTests
    {
        /// <summary>
        /// Gives Settings an enum property, so the test checks that an enum value survives the
        /// round trip.
        /// </summary>
        public enum Mode { Off, Auto }

        [ItemSerializable(Name = "TestSettings")]
        public class Settings : ItemComposite
        {
            [ItemPropertySerializable]
            public double Ratio { get; set; }

            [ItemPropertySerializable]
            public Mode Mode { get; set; }

            [ItemPropertySerializable]
            public CwColor Color { get; set; }

            /// <summary>
            /// This property has no ItemPropertySerializable attribute, so after loading it keeps
            /// its default of null.
            /// </summary>
            public string NotSaved { get; set; }
        }

        [ItemSerializable(Name = "TestEntry")]
        public class Entry : Item
        {
        }

        // No ItemSerializable of its own: left out of the file.
        public class Scratch : ItemComposite
        {
        }

        public ItemSerializerTests()
        {
            // xUnit builds a new instance for each test, so this runs before every test;
            // EnsureRegistered registers the singletons only on its first call.
            StudioPlatform.EnsureRegistered();
        }

        [Fact]
        public void SaveThenLoad_RestoresPropertiesAndChildren()
        {
            var settings = new Settings { Name = "s", Text = "Настройки", Ratio = 0.25, Mode = Mode.Auto, Color = new CwColor(1, 2, 3), NotSaved = "x" };
            settings.Children.Add(new Entry { Name = "e1", Text = "Первый" });
            // Scratch has no ItemSerializable of its own, so after loading Children.Single finds
            // only the Entry.
            settings.Children.Add(new Scratch { Text = "not serializable" });
            // GetTempFileName already creates an empty file; the finally block deletes it whether
            // or not an assert fails.
            string path = Path.GetTempFileName();
            try
            {
                ItemSerializer.Serializer.Save(path, settings);
                var loaded = (Settings)ItemSerializer.Serializer.Load(path);

                // The tuple compares name, Cyrillic text, ratio and mode in one assert.
                Assert.Equal(("s", "Настройки", 0.25, Mode.Auto), (loaded.Name, loaded.Text, loaded.Ratio, loaded.Mode));
                Assert.Equal(new CwColor(1, 2, 3), loaded.Color);
                Assert.Null(loaded.NotSaved);
                var entry = Assert.IsType<Entry>(loaded.Children.Single());
                Assert.Equal(("e1", "Первый"), (entry.Name, entry.Text));
                // Loading sets each child's Parent to the item it was loaded into.
                Assert.Same(loaded, entry.Parent);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void LoadIntoAnItem_ReplacesItsSerializableChildren()
        {
            var source = new Settings { Ratio = 2 };
            source.Children.Add(new Entry { Text = "saved" });
            var xml = new StringBuilder();
            // Disposing the writer flushes it, so the StringBuilder holds the whole XML before
            // ToString is called.
            using (var writer = XmlWriter.Create(xml))
                ItemSerializer.Serializer.Save(writer, source);
            var document = new XmlDocument();
            document.LoadXml(xml.ToString());
            var target = new Settings();
            // The target already holds an "old" entry; only "saved" remains afterwards, so Load
            // replaces serializable children instead of appending.
            target.Children.Add(new Entry { Text = "old" });

            ItemSerializer.Serializer.Load(document, target);

            Assert.Equal(2, target.Ratio);
            Assert.Equal("saved", target.Children.Single().Text);
        }

        [Fact]
        public void MaskPart_SplitsLiteralsAndNames()
        {
            // "Nr <Num>/<Year> <open" splits into "Nr ", Num, "/", Year and " <open"; the last "<"
            // has no closing ">", so it stays literal.
            var parts = MaskPart.ParseMask("Nr <Num>/<Year> <open", "<", ">");

            // Each part is written as text, a bar, then bool.ToString(), which gives "True" or
            // "False".
            Assert.Equal(new[] { "Nr |False", "Num|True", "/|False", "Year|True", " <open|False" },
                parts.Select(p => p.Part + "|" + p.IsValue));
        }
    }
}
