/*
 * Selects which objects a lookup considers; read-access lookups default to Available.
 */
namespace Galmeria.ModelsRepository.Connection;

public enum ObjectAccessStrategy
{
  Available,
  Deprecated,
  Any
}
