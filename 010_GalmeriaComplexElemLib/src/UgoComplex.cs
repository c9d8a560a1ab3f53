/*
 * Declares a memberless AcadComplex subtype, registered through UgoType with IsVisibleInUgoEditor
 * off.
 */
namespace Galmeria.ComplexElemLib
{
    [Galmeria.Acad.UgoType(100019, Text = "УГО", Version = 2, IsVisibleInUgoEditor = false)]
    public class UgoComplex : Galmeria.Acad.AcadComplex
    {
        public const int version = 2;
    }
}
