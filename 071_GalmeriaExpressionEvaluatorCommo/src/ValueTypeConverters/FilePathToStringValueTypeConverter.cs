/*
 * Returns a FilePath's FullPath as its string form, after the Guard library's ThrowIf check has
 * rejected a null argument.
 */
using Galmeria.CommonValueObjects;
using Guard;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class FilePathToStringValueTypeConverter : ValueTypeConverter<FilePath, string>
{
    public override string Convert(ExpressionEvaluationContext context, FilePath from)
    {
        ThrowIf.Argument.IsNull(from);

        return from.FullPath;
    }
}
