/*
 * Typed descriptor whose covariant Data is a class implementing IDataFields with a parameterless
 * constructor.
 */
namespace Galmeria.ModelsRepository.Objects
{
    using DataProvider;

    public interface IDataDescriptor<out TObjectData> : IDataDescriptor
        where TObjectData : class, IDataFields, new()
    {
        TObjectData Data { get; }
    }
}
