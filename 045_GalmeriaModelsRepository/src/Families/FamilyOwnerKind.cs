/*
 * Kinds of family owner, including None; read through the TryGetFamilyOwnerKind lookups.
 */
namespace Galmeria.ModelsRepository.Families;

public enum FamilyOwnerKind
{
  None,
  Product,
  ProductInstance,
  View
}
