/*
 * Describes a compressed mesh as text from its face and vertex counts, filled into a localized
 * mesh format after a null check.
 */
using Guard;
using Galmeria.MeshCompression;
using static Galmeria.Mesh.Resources.Strings;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class CompressedMeshToStringValueTypeConverter : ValueTypeConverter<CompressedMesh, string>
{
    public override string Convert(ExpressionEvaluationContext context, CompressedMesh from)
    {
        ThrowIf.Argument.IsNull(from);

        // Integer division drops any remainder, so 12 face entries report 4 and 13 also report 4.
        return MeshValue(from.Mesh.Faces.Count / 3, from.Mesh.Vertices.Count);
    }
}
