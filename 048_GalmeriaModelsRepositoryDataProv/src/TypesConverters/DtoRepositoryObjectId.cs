using System;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> Represents DTO implementation of <see cref="RepositoryObjectId"/>. </summary>
    [Serializable]
    public sealed class DtoRepositoryObjectId
    {
        /// <summary> Gets or inits identifier of the model. </summary>
        public Guid ModelId { get; init; }
        
        /// <summary> Gets or inits identifier. </summary>
        public Guid ObjectId { get; init; }
        
        /// <summary> Gets or inits generated identifier value. </summary>
        public uint? GeneratedId { get; init; }
    }
}
