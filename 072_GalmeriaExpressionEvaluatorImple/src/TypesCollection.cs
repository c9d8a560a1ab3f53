using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ExpressionEvaluator.Implementation;

/// <summary>
/// Represents the inner types which are required for the current context evaluation.
/// </summary>
internal sealed partial class TypesCollection : IEquatable<TypesCollection>
{
    private readonly ConstantList<Type> _types;
    private readonly int _hashCode;

    /// <summary>
    /// Initializes a new instance of the <see cref="TypesCollection"/> class.
    /// </summary>
    public TypesCollection(ConstantList<Type> types)
    {
        // Rejects a default list whose backing storage was never initialized.
        Guard.ThrowIf.Argument.IsStructNotInitialized(types.IsValid);

        _types = types;
        // Hash is cached once from the ordered types; the list is constant, so it stays valid for
        // dictionary keys.
        _hashCode = CalculateHashCode();
    }

    private int CalculateHashCode()
    {
        var hashCode = new HashCode();

        foreach (var type in _types)
        {
            hashCode.Add(type);
        }

        return hashCode.ToHashCode();
    }

    public bool Equals(TypesCollection? other)
    {
        // Equal when the same types stand in the same order; the cached hash settles most misses.
        return other is not null && (ReferenceEquals(this, other) || _hashCode == other._hashCode && _types.SequenceEqual(other._types));
    }

    public override bool Equals(object? obj) => ReferenceEquals(this, obj) || obj is TypesCollection typeCollection && Equals(typeCollection);

    public override int GetHashCode() => _hashCode;
}
