/*
 * Declares the element type, with no members of its own, that receives a copied symbol at each
 * generated vertex.
 */
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;

namespace Galmeria.ComplexElemLib.Module.Trace3dGenerator
{
    [UgoType(100018, Text = "УГО Элемент", Version = 2, IsVisibleInUgoEditor = false)]
    public class TraceUgoElement : AcadNode
    {
    }
}
