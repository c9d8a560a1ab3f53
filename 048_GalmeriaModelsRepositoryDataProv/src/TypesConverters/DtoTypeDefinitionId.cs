/*
 * Carries a TypeDefinitionId as a list of Guids, empty by default.
 */
using System.Runtime.Serialization;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    [Serializable]
    public sealed class DtoTypeDefinitionId
    {
        [DataMember] public List<Guid> Guids { get; init; } = new();
    }
}
