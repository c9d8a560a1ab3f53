/*
 * Empty record type with only a parameterless constructor.
 */
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Utils;


namespace Galmeria.CAE.Report.UgoList
{
    public class BaseRecord
    {
        public BaseRecord()
        {
        }
    }
}
