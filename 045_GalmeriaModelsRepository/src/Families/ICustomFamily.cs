/*
 * Writable custom family; its AsReadOnly hides the base method and returns a custom read-only
 * type.
 */
namespace Galmeria.ModelsRepository.Families;

public interface ICustomFamily : IFamily<IReadOnlyCustomFamilyDescription>
{
  new IReadOnlyCustomFamily AsReadOnly();
}
