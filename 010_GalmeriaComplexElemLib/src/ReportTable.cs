/*
 * Declares a memberless AcadComplex subtype, registered through UgoType with IsVisibleInUgoEditor
 * off.
 */
namespace Galmeria.ComplexElemLib
{
    [Galmeria.Acad.UgoType(100020, Text = "Таблица", Version = 2, IsVisibleInUgoEditor = false)]
    public class ReportTable : Galmeria.Acad.AcadComplex
    {
        public const int version = 2;
    }
}
