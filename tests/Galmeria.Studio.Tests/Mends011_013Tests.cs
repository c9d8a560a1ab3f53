using Galmeria.Data;
using Galmeria.OPS;
using Galmeria.OPS.DbObjects;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Tests.Cad;

namespace Galmeria.Studio.Tests
{
    /// <summary>Cases of the mends of parts 011 to 013 (issue 39).</summary>
    public class Mends011_013Tests
    {
        [Fact]
        public void A_new_document_pattern_keeps_the_edits_saved_after_it_was_made()
        {
            CadShell.Run(studio =>
            {
                string path = System.IO.Path.Combine(Tests.Shell.StudioShell.Folder, "pattern.xml");
                DocPattern pattern = DocPattern.CreateNew(path, Galmeria.CAE.Specification.SpecSchemaName);
                pattern.Text = "Спецификация оборудования";

                pattern.Save();

                Assert.Equal("Спецификация оборудования", DocPattern.Load(path).Text);
            });
        }
    }
}
