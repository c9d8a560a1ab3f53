/*
 * Adds no members to ItemAttribute; it only serves as a distinct attribute type.
 */
using Galmeria.Reflection;

namespace Galmeria.Electrica.Reports.ShellReport
{
    public class ElShellReportFieldAttribute : ItemAttribute
    {
    }
}
