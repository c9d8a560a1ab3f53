/*
 * Drawing node for schema reports that carries only a label, exposed as a UGO property and hidden
 * from the UGO editor.
 */
namespace Galmeria.OPS.Reports.SchemaReport
{
    using Galmeria.Acad;
    using Galmeria.Reflection;

    [UgoType(5034, Text = @"Элемент (СС)", Version = version, IsVisibleInUgoEditor = false)]
    public class OpsSchemaElement : AcadNode, ISchemaObject
    {
        public const int version = 2;

        [UgoProperty]
        [Property(Text = "Обозначение")]
        public string Label { get; set; }
    }
}
