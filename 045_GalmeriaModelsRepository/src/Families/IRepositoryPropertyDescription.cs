/*
 * Editable repository object describing a property: name, category, clarification and valid values
 * can be set, while the property id and value type definition are read-only.
 */
namespace Galmeria.ModelsRepository.Families
{
    using System.Collections.Generic;
    using CommonValueObjects;
    using DataProvider;
    using Objects;

    public interface IRepositoryPropertyDescription : IReadWriteRepositoryObject
    {
        DataValueFieldId PropertyId { get; }

        string? Name { get; set; }

        string? CategoryName { get; set; }
        
        string? Clarification { get; set; }

        TypeDefinitionId ValueTypeDefinitionId { get; }

        IReadOnlyList<CustomEnumValue>? RangeValidValues { get; set; }

        /// <summary>
        /// Returns the read-only counterpart of this description.
        /// </summary>
        IReadOnlyRepositoryPropertyDescription AsReadOnly();
    }
}
