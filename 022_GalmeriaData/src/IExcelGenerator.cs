using System.Collections.Generic;
using Galmeria.Utils;

namespace Galmeria.Data
{
    /// <summary>
    /// Writes rows to a spreadsheet and reads them back (the host sets AddIn.ExcelGenerator).
    /// </summary>
    public interface IExcelGenerator
    {
        void Write(List<IRow> rows);

        List<IRow> Read(string fileName);
    }
}
