namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Names the static class whose public static Equals(facade, facade) compares two facades of the
/// interface; the facade implementation generator builds the facade's equality on it.
/// </summary>
[AttributeUsage(AttributeTargets.Interface)]
public sealed class FacadeComparerAttribute : Attribute
{
    public FacadeComparerAttribute(Type comparerType) => ComparerType = comparerType;

    public Type ComparerType { get; }
}
