// Stand-in file format of the Excel stand-in (no real .xls/.xlsx is written): a plain UTF-8 text file, one line per
// sheet ("sheet<TAB>name") followed by one line per cell that holds a value ("row<TAB>column<TAB>text", with
// backslash, tab and line breaks escaped).
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    internal static class WorkbookFile
    {
        private const string Header = "workbook";

        public static void Save(Workbook workbook, string fileName)
        {
            var text = new StringBuilder(Header).Append('\n');
            foreach (Worksheet sheet in workbook.Worksheets)
            {
                text.Append("sheet\t").Append(Escape(sheet.Name)).Append('\n');
                foreach (var cell in sheet.Values())
                    text.Append(cell.Key[0]).Append('\t').Append(cell.Key[1]).Append('\t')
                        .Append(Escape(Convert.ToString(cell.Value, CultureInfo.InvariantCulture))).Append('\n');
            }
            File.WriteAllText(fileName, text.ToString(), Encoding.UTF8);
        }

        public static void Load(Workbook workbook, string fileName)
        {
            string[] lines = File.ReadAllText(fileName, Encoding.UTF8).Split('\n');
            if (lines[0] != Header)
                throw new COMException("'" + fileName + "' is not a workbook of this format.");
            Worksheet sheet = null;
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Length == 0)
                    continue;
                string[] fields = lines[i].Split('\t');
                if (fields[0] == "sheet")
                    sheet = workbook.Worksheets.Add(Unescape(fields[1]));
                else if (sheet != null && fields.Length == 3)
                    sheet.GetCell(int.Parse(fields[0]), int.Parse(fields[1]), true).Value = Unescape(fields[2]);
                else
                    throw new COMException("'" + fileName + "' is damaged at line " + (i + 1) + ".");
            }
            workbook.FullName = fileName;
        }

        private static string Escape(string text)
        {
            return (text ?? "").Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static string Unescape(string text)
        {
            var result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != '\\' || i + 1 == text.Length)
                {
                    result.Append(text[i]);
                    continue;
                }
                char next = text[++i];
                result.Append(next == 't' ? '\t' : next == 'r' ? '\r' : next == 'n' ? '\n' : next);
            }
            return result.ToString();
        }
    }
}
