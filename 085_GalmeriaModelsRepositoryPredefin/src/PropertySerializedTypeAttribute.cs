/*
 * Property-only attribute that holds a non-null Type, stored exactly as passed.
 */
using Guard;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

[AttributeUsage(AttributeTargets.Property)]
public sealed class PropertySerializedTypeAttribute : Attribute
{
  public Type Type { get; }

  public PropertySerializedTypeAttribute(Type type)
  {
    Guard.ThrowIf.Argument.IsNull(type);

    Type = type;
  }
}
