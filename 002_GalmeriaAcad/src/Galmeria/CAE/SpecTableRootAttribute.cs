/*
 * Marker attribute deriving from DocSchemaTableAttribute that adds no members.
 */
using Galmeria.Studio.DocCore;

namespace Galmeria.CAE
{
    public class SpecTableRootAttribute : DocSchemaTableAttribute
    {

    }
}
