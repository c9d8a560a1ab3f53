/*
 * Declares a writable property description whose field id, type definition, name and optional
 * category are filled in later by Init.
 */
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;

namespace Galmeria.ModelsRepository.Objects.Implementation.Families;

internal interface IRepositoryPropertyDescriptionInit : IRepositoryPropertyDescription, IReadWriteRepositoryObject
{
    void Init(DataValueFieldId propertyId, TypeDefinitionId propertyType, string name, string? categoryName = null);
}
