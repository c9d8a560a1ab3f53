/*
 * Exposes one member, a DataName string.
 */
namespace Galmeria.ModelsRepository.Objects
{
    public interface IDataTypeAttribute
    {
        string DataName { get; }
    }
}
