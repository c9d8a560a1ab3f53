/*
 * Pairs a FamilyId with a Type. Equality and hash code use only the Id, so two presences with the
 * same id but different ActualFamilyType compare equal.
 */
using Galmeria.ModelsRepository.DataProvider;
using Guard;

namespace Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

public sealed class Presence<TFamily> : IEquatable<Presence<TFamily>>
  where TFamily : IFamilyFacadeBase
{
  public Presence(FamilyId id, Type type)
  {
    Guard.ThrowIf.Argument.IsNull(type);

    Id = id;
    ActualFamilyType = type;
  }

  public FamilyId Id { get; }

  public Type ActualFamilyType { get; }

  public bool Equals(Presence<TFamily>? other)
  {
    if (other is null) return false;
    if (ReferenceEquals(this, other)) return true;

    return Id.Equals(other.Id);
  }

  /// <summary>
  /// A null argument, or any object that isn't a Presence&lt;TFamily&gt;, becomes null through as,
  /// so the typed Equals returns false.
  /// </summary>
  public override bool Equals(object? obj) => Equals(obj as Presence<TFamily>);

  public override int GetHashCode() => Id.GetHashCode();
}
