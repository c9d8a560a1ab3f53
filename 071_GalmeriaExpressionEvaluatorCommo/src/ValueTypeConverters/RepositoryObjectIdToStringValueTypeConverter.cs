/*
 * Shows every RepositoryObjectId as the same localized ObjectReference text used for InstanceId;
 * the id's contents never appear in the output.
 */
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[ValueTypeConverter]
internal sealed class RepositoryObjectIdToStringValueTypeConverter : ValueTypeConverter<RepositoryObjectId, string>
{
    public override string Convert(ExpressionEvaluationContext context, RepositoryObjectId from)
    {
        return Strings.ObjectReference;
    }
}
