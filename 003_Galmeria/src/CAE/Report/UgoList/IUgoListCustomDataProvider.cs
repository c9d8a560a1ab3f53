/*
 * Supplies UgoDataRow records for a list of AcadObject and reports, by integer device id, whether
 * a device is supported.
 */
using System.Collections.Generic;
using Galmeria.Acad;

namespace Galmeria.CAE.Report.UgoList
{
    public interface IUgoListCustomDataProvider
    {
        IEnumerable<UgoDataRow> GetRecordsData(IList<AcadObject> list);

        bool Supports(int deviceId);
    }
}
