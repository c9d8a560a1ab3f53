/*
 * Resolves a reference to an object, which is only given when TryGet returns true.
 */
namespace Galmeria.ModelsRepository.BasicData.ObjectWithEveryFamily
{
    using System.Diagnostics.CodeAnalysis;

    public interface IReferenceObjectWithEveryFamily
    {
        bool TryGet([MaybeNullWhen(false)] out IObjectWithEveryFamily referencedObject);
    }
}
