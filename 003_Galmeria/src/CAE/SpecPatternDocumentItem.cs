/*
 * Specification pattern item set to A3 with 20 items on the first and on each following page.
 * Template names resolve against the directory of Specification.ConfigPath, and a rooted name is
 * returned unchanged by Path.Combine.
 */
using System.IO;
using Galmeria.CAE.Report;
using Galmeria.Studio.Reflection;

namespace Galmeria.CAE
{
    [ItemSerializable]
    public class SpecPatternDocumentItem : CaeWordCadPatternDocumentItem
    {
        public SpecPatternDocumentItem()
        {
            PageFormat = A3_420x297;
            PerStartPage = 20;
            PerNextPage = 20;
        }

        public override string GetDocTemplateFullPath(string fName)
        {
            string dirPath = Path.GetFullPath(Path.GetDirectoryName(Specification.ConfigPath));

            return Path.Combine(dirPath, fName);
        }
    }
}
