using System;
using System.Collections.Generic;
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.BasicData
{
    /// <summary>
    /// Interface of property facade
    /// </summary>
    public interface IPropertyData
    {
        /// <summary>
        /// Property name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Category name
        /// </summary>
        string CategoryName { get; }

        /// <summary>
        /// Property type
        /// </summary>
        ITypeDefinition Type { get; }

        /// <summary>
        /// Property ID
        /// </summary>
        DataValueFieldId Id { get; }

        /// <summary>
        /// Signature for editing a property in the property editing dialog
        /// </summary>
        string Clarification { get; }

        /// <summary>
        /// Edit mode
        /// </summary>
        PropertyEditMode EditMode { get; }

        /// <summary>
        /// List of allowed property values
        /// </summary>
        IReadOnlyList <CustomEnumValue> RangeValidValues { get; }

        /// <summary>
        /// Type of the facade to be transmitted to the input dialog as a property value
        /// </summary>
        ReferencedObjectType? ReferencedObjectType { get; }
    }
}
