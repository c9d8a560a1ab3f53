/*
 * Writes a two-entry add-in XML file to a temporary path, loads it with AddinDataset.ReadXml, and
 * checks that the AddIn table has one row per AddIn element, in file order, each holding that
 * element's Path. The constructor registers the studio platform first, and the file is deleted
 * even when the assertion fails.
 */
using System.IO;
using System.Linq;
using Galmeria.Studio.Core;
using Xunit;

namespace Galmeria.Studio.Tests.Kit
{
    public class AddinDatasetTests
    {
        public AddinDatasetTests()
        {
            // The platform is registered before this class touches the Kit (see StudioPlatform).
            Galmeria.Studio.Tests.Base.StudioPlatform.EnsureRegistered();
        }

        [Fact]
        public void ReadXml_GivesOneRowPerAddIn()
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path,
                    "<AddinDataset><AddIn><Path>Galmeria.Studio.Forms.dll</Path></AddIn>" +
                    "<AddIn><Path>Galmeria.Studio.dll</Path></AddIn></AddinDataset>");
                var set = new AddinDataset();

                set.ReadXml(path);

                // The arrays are compared in order, so the rows must keep the order of the AddIn
                // elements in the file.
                Assert.Equal(new[] { "Galmeria.Studio.Forms.dll", "Galmeria.Studio.dll" },
                    set.AddIn.Rows.Cast<AddinDataset.AddInRow>().Select(r => r.Path).ToArray());
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
