using System;
using System.Collections.Generic;
using Galmeria.Collections.WriteProtected.Constant.List;
using Guard;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> Represents DTO implementation of nested ied. </summary>
    [Serializable]
    public sealed class DtoNestedFamilyFieldIdentifier
    {
        /// <summary> Gets or sets identifiers hierarchy. </summary>
        public List<DtoFamilyFieldIdentifier> IdentifiersHierarchy { get; set; } = new();

        /// <summary> Initializes a new instance of DtoNestedFamilyFieldIdentifier with default values. </summary>
        public DtoNestedFamilyFieldIdentifier()
        {
        }

        /// <summary> Initializes a new instance of DtoNestedFamilyFieldIdentifier with specified identifier. </summary>
        public DtoNestedFamilyFieldIdentifier(NestedFamilyFieldIdentifier identifier)
        {
            ThrowIf.Argument.IsNull(identifier, nameof(identifier));

            var nestedFamilyFieldIdentifier = identifier;

            ConstantList<FamilyFieldIdentifier> identifiersHierarchy = nestedFamilyFieldIdentifier.IdentifiersHierarchy;
            // Each level of the hierarchy becomes its own DTO, in the same order.
            IdentifiersHierarchy = identifiersHierarchy.ToList(id => new DtoFamilyFieldIdentifier(id));
            // Marks DTOs built from a real identifier; a DTO deserialized without this flag reads
            // as false.
            FamilyLocationSpecified = true;
        }

        /// <summary> Returns true if familyLocation has been specified, and false otherwise. </summary>
        public bool FamilyLocationSpecified { get; set; }

        /// <summary> Create <see cref="NestedFamilyFieldIdentifier"/> from this DTO. </summary>
        /// <returns> Identifier. </returns>
        /// <exception cref="DtoWasNotInitException"><see cref="IdentifiersHierarchy"/> is null.</exception>
        public NestedFamilyFieldIdentifier ToNestedFamilyFieldIdentifier()
        {
            if (IdentifiersHierarchy is null)
                throw new DtoWasNotInitException(ToString() ?? string.Empty);

            // When the flag is false, each level is rebuilt with FamilyLocation.AnyLevel; when
            // true, null is passed so the stored location is kept.
            return new NestedFamilyFieldIdentifier(
                IdentifiersHierarchy.ToConstantList(dto =>
                    dto.ToFamilyFieldIdentifier(FamilyLocationSpecified ? null : FamilyLocation.AnyLevel)));
        }
    }
}
