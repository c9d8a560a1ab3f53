/*
 * Exposes a DataValueFieldId, inherited by property descriptions and facade property information.
 */
namespace Galmeria.ModelsRepository.ObjectsProperties
{
    using DataProvider;

    public interface IPropertyIdProvider
    {
        DataValueFieldId PropertyId { get; }
    }
}
