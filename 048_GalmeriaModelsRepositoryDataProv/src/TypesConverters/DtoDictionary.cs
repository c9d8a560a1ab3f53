namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> DTO of a dictionary: keys and values at the same positions. </summary>
    [Serializable]
    public sealed class DtoDictionary<TDtoKey, TDtoValue>
    {
        public List<TDtoKey> Keys { get; set; } = new();

        public List<TDtoValue> Values { get; set; } = new();
    }
}
