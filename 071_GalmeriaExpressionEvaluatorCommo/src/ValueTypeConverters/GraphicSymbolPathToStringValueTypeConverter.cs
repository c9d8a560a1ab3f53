/*
 * Renders a GraphicSymbolPath as its Filename member after a null check, where the FilePath
 * converter returns FullPath instead.
 */
using Galmeria.CommonValueObjects;
using Guard;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class GraphicSymbolPathToStringValueTypeConverter : ValueTypeConverter<GraphicSymbolPath, string>
{
    public override string Convert(ExpressionEvaluationContext context, GraphicSymbolPath from)
    {
        ThrowIf.Argument.IsNull(from);

        return from.Filename;
    }
}
