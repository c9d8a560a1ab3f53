/*
 * Shows every InstanceId as the same localized ObjectReference text; the id's contents are
 * ignored, so distinct ids render identically.
 */
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class InstanceIdToStringValueTypeConverter : ValueTypeConverter<InstanceId, string>
{
    public override string Convert(ExpressionEvaluationContext context, InstanceId from)
    {
        return Strings.ObjectReference;
    }
}
