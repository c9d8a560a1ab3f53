/*
 * Declares the structural schema as a schema object of UGO type 5036 that is hidden in the UGO
 * editor.
 */
using Galmeria.Acad;

namespace Galmeria.OPS.Reports.SchemaReport
{
    [UgoType(5036, Text = "Структурная схема", Version = version, IsVisibleInUgoEditor = false)]
    public class OpsSchemaComplex : AcadComplex, ISchemaObject
    {
        public const int version = 2;
    }
}
