namespace Galmeria.ModelsRepository.Families;

/// <summary>
/// Read-only view of a family made from a custom family description.
/// </summary>
public interface IReadOnlyCustomFamily : IReadOnlyFamily
{
}
