// Stand-in template format of the Word stand-in (no real .dot is read): a plain UTF-8 text file, one item a line,
// fields separated by tabs:
//   table <rows> <columns>            a table of empty cells
//   cell <row> <column> <text>        text of a cell of the last table
//   property <name> <value>           a custom document property
//   header|footer|text <field code>   a field (e.g. "DOCPROPERTY Name") in the first header, footer or main text
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    internal static class DocumentTemplate
    {
        public static void Load(Document document, string path)
        {
            Table table = null;
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                    continue;
                string[] f = lines[i].Split('\t');
                object none = null;
                switch (f[0])
                {
                    case "table":
                        table = document.Tables.Add(document.Content, int.Parse(f[1]), int.Parse(f[2]), ref none, ref none);
                        break;
                    case "cell":
                        if (table == null)
                            goto default;
                        table.Cell(int.Parse(f[1]), int.Parse(f[2])).Range.Text = f.Length > 3 ? f[3] : string.Empty;
                        break;
                    case "property":
                        document.Properties.Add(f[1], f.Length > 2 ? f[2] : string.Empty);
                        break;
                    case "header":
                        document.FirstSection.PrimaryHeader.Range.Fields.Add(f[1]);
                        break;
                    case "footer":
                        document.FirstSection.PrimaryFooter.Range.Fields.Add(f[1]);
                        break;
                    case "text":
                        document.Content.Fields.Add(f[1]);
                        break;
                    default:
                        throw new COMException("Word found unreadable content in " + path + " (line " + (i + 1) + ").");
                }
            }
        }
    }
}
