namespace Galmeria.ModelsRepository.Objects
{
    using DataProvider;

    /// <summary>
    /// Data descriptor that also names the implementing class and its read-write and read-only
    /// interfaces; covariant, so a descriptor of a derived object is usable as one of its base.
    /// </summary>
    public interface IDataDescriptor<out TImplementation, out TObjectData, out TReadWrite, out TReadOnly> : IDataDescriptor<TObjectData>
        where TObjectData : class, IDataFields, new()
    {
    }
}
