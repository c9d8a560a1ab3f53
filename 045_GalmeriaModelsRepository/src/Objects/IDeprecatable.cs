/*
 * Exposes a single Deprecated flag for implementing types.
 */
namespace Galmeria.ModelsRepository.Objects
{
    public interface IDeprecatable
    {
        bool Deprecated { get; }
    }
}
