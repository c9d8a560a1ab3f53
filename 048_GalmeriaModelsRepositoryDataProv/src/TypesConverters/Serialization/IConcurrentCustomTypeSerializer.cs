namespace Galmeria.ModelsRepository.DataProvider.TypesConverters.Serialization
{
    using Galmeria.CommonValueObjects;

    /// <summary>
    /// Представляет сериализатор/десераилизатор конкурентных типов
    /// </summary>
    public interface IConcurrentCustomTypeSerializer
    {
        /// <summary>
        /// Сериализует объект
        /// </summary>
        /// <param name="typedObject">Типизированный объект</param>
        byte[] Serialize(TypedObject typedObject);

        /// <summary> Десериализует объект </summary>
        /// <param name="dtoTypedObject">Типизированный объект</param>
        object Deserialize(DtoTypedObject dtoTypedObject);
    }
}
