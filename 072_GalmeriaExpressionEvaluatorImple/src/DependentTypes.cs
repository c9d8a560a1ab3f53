/*
 * Serves as the key the cache interface takes next to the expression text, pairing a target type
 * with the ordered parameter types of an evaluation context. The hash is computed once in the
 * constructor, serves GetHashCode and acts as a fast reject in Equals. Nothing else in the context
 * takes part in equality.
 */
namespace Galmeria.ExpressionEvaluator.Implementation;

/// <summary>
/// Represents the inner types which are required for the current context evaluation.
/// Each instance also contains the index of the type which is generated for this instance.
/// </summary>
internal sealed class DependentTypes : IEquatable<DependentTypes>
{
    #region Constants

    private readonly ExpressionEvaluationContext _evaluationContext;

    #endregion

    #region Calculations

    /// <summary>
    /// Example: target int with parameters [string, double] gives Combine(Combine(h(int),
    /// h(string)), h(double)); with no parameters the hash is just the target type's hash.
    /// </summary>
    private static int CalculateHashCode(ExpressionEvaluationContext evaluationContext, Type targetType)
    {
        int result = targetType.GetHashCode();

        foreach (var typeInfo in evaluationContext.ParameterTypes)
        {
            result = HashCode.Combine(result, typeInfo.GetHashCode());
        }

        return result;
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="DependentTypes"/> class.
    /// </summary>
    public DependentTypes(ExpressionEvaluationContext evaluationContext, Type targetType)
    {
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(targetType);

        _evaluationContext = evaluationContext;
        _targetType = targetType;
        // The hash is fixed here, so the context's ParameterTypes must not change while the
        // instance serves as a key.
        _hashCode = CalculateHashCode(evaluationContext, targetType);
    }

    #endregion

    #region IEquatable implementation

    public bool Equals(DependentTypes? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Different hashes prove inequality cheaply; equal hashes still need the full checks
        // below.
        if (_hashCode != other._hashCode)
        {
            return false;
        }

        if (_targetType != other._targetType)
        {
            return false;
        }

        // Order matters: [string, double] and [double, string] are not equal.
        return _evaluationContext.ParameterTypes.SequenceEqual(other._evaluationContext.ParameterTypes);
    }

    #endregion

    #region Overrided members

    public override bool Equals(object? obj) => ReferenceEquals(this, obj) || obj is DependentTypes typeCollection && Equals(typeCollection);

    public override int GetHashCode() => _hashCode;

    #endregion

    #region Fields

    private readonly Type _targetType;
    private readonly int _hashCode;

    #endregion
}
