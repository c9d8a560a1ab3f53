/*
 * Builds one string from a list of RepositoryObjectId values. A single
 * ToStringFunctionForRepositoryObjectId renders each element from the context alone, and the
 * renderings are joined with the separator.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.ModelsRepository.DataProvider;

[CustomFunction]
public sealed class EnumerableToStringFunctionForRepositoryObjectId : ICustomFunction<IReadOnlyList<RepositoryObjectId>, string, string>
{
    private readonly ICustomFunction<RepositoryObjectId, string> _toStringFunction;

    public EnumerableToStringFunctionForRepositoryObjectId()
    {
        _toStringFunction = new ToStringFunctionForRepositoryObjectId();
    }

    public string Name => "ToString";

    /// <summary>
    /// Derived text: the per-item description with the shared ToString wording removed, passed into
    /// the collection template.
    /// </summary>
    public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<RepositoryObjectId> collection, string separator)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);

        var stringBuilder = new StringBuilder();

        // Elements are visited in list order, so the output keeps that order.
        foreach (RepositoryObjectId item in collection)
        {
            // The separator is added only once text exists, so it never comes before the first
            // non-empty piece.
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }

            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item));
        }

        return stringBuilder.ToString();
    }
}
