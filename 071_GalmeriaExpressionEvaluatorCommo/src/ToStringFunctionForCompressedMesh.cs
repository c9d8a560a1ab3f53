/*
 * Describes a compressed mesh to the evaluator with a localized message built from two counts
 * taken from its inner mesh, not from the geometry itself.
 */
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.MeshCompression;
using MeshStrings = Galmeria.Mesh.Resources.Strings;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForCompressedMesh : ICustomFunction<CompressedMesh, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringDescription;

    public string Evaluate(ExpressionEvaluationContext evaluationContext, CompressedMesh mesh)
    {
        Guard.ThrowIf.Argument.IsNull(mesh);

        // Faces.Count is divided by three with integer division, so 12 face entries report 4, and
        // 13 also report 4.
        return MeshStrings.MeshValue(mesh.Mesh.Faces.Count / 3, mesh.Mesh.Vertices.Count);
    }
}
