namespace Galmeria.ExpressionEvaluator.Implementation;

/// <summary>
/// Represents a thread-safe generator of names for runtime generated properties.
/// </summary>
internal interface IConcurrentPropertyNameProvider
{
    /// <summary>
    /// Returns the property name for the given index.
    /// </summary>
    string GetPropertyName(int index);
}
