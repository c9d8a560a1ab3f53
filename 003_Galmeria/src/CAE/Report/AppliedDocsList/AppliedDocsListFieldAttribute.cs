/*
 * Marker attribute derived from ItemAttribute that adds no members.
 */
using Galmeria.Reflection;

namespace Galmeria.CAE.Report.AppliedDocsList
{
    public class AppliedDocsListFieldAttribute : ItemAttribute
    {
    }
}
