/*
 * Pool policy for EvaluationContext: Create makes a new context, while Return clears it and always
 * reports it as fit for reuse.
 */
using Microsoft.Extensions.ObjectPool;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties;

internal sealed class EvaluationContextPooledObjectPolicy : PooledObjectPolicy<EvaluationContext>
{
    public override EvaluationContext Create() => new();

    public override bool Return(EvaluationContext evaluationContext)
    {
        ThrowIf.Argument.IsNull(evaluationContext);

        evaluationContext.Clear();

        return true;
    }
}
