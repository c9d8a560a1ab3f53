/*
 * Defines a Note item type whose text, file extension and object type come from a
 * DocumentAttribute. It checks that the ItemType base exposes these and that Create yields a
 * Document<Note>. It then saves a document with a Note text to a temporary .note file and opens it
 * in a fresh document. The reopened document must get the text back, take the file name as its
 * name, and be opened and not dirty.
 */
using System.IO;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tests.Base;
using Xunit;

namespace Galmeria.Studio.Tests.Kit
{
    public class DocumentTests
    {
        public DocumentTests()
        {
            // The platform is registered before this class touches the Kit (see StudioPlatform).
            Galmeria.Studio.Tests.Base.StudioPlatform.EnsureRegistered();
        }

        public class Note
        {
            public string Text { get; set; }
        }

        private class NoteType : ItemType
        {
            public NoteType()
                : base(new DocumentAttribute("Note", "Docs") { FileExt = new[] { "note" } }, typeof(Note))
            {
            }

            /// <summary>
            /// Reached through the type's Create, as the IsType check below shows; the document is
            /// given this type.
            /// </summary>
            protected override IItemObject CreateItem(IItemType type)
            {
                return new Document<Note>(this);
            }
        }

        [Fact]
        public void ItemType_TakesItsTextAndExtensionsFromTheAttribute()
        {
            var type = new NoteType();

            Assert.Equal("Note", type.Text);
            Assert.Equal(new[] { "note" }, type.FileExt);
            Assert.Same(typeof(Note), type.Object);
            Assert.IsType<Document<Note>>(type.Create());
        }

        [Fact]
        public void Document_SavedAndReopened_KeepsItsObject()
        {
            var type = new NoteType();
            // The .note extension matches the FileExt the attribute gives the type.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".note");
            try
            {
                var document = (Document<Note>)type.Create();
                // Create makes the document's Note object, which must exist before its Text is
                // set.
                document.Create();
                document.Object.Text = "first line";
                document.SaveAs(path);

                var reopened = (Document<Note>)type.Create();
                reopened.Open(path);

                Assert.Equal("first line", reopened.Object.Text);
                Assert.Equal(Path.GetFileName(path), reopened.Name);
                Assert.False(reopened.IsDirty);
                Assert.True(reopened.IsOpened);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
