/*
 * Value object for a symbol's description and category, as stored in its MetaData.json, with
 * equality that ignores case on both fields.
 */
using System;

namespace Galmeria.GraphicSymbol
{
    public sealed class GraphicSymbolMetaData : IEquatable<GraphicSymbolMetaData>
    {
        public GraphicSymbolMetaData(string description,
                                     string category)
        {
            Guard.ThrowIf.Argument.IsNull(description, nameof(description));
            Guard.ThrowIf.Argument.IsNull(category, nameof(category));

            Description = description;
            Category = category;
        }

        public string Description { get; }
        public string Category { get; }

        public bool Equals(GraphicSymbolMetaData? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Both fields use an ordinal, case-insensitive comparison, so ("Pump", "Valves")
            // equals ("PUMP", "valves").
            return string.Equals(Category, other.Category, StringComparison.OrdinalIgnoreCase)
                && string.Equals(Description, other.Description, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            return obj is GraphicSymbolMetaData data && Equals(data);
        }

        public override int GetHashCode()
        {
            // Hashes with the same case-insensitive comparison that Equals uses, so equal
            // instances hash alike. Multiplying by 397 before the XOR means swapping the
            // Description and Category values usually changes the hash.
            return (Description.GetHashCode(StringComparison.OrdinalIgnoreCase) * 397) ^ Category.GetHashCode(StringComparison.OrdinalIgnoreCase);
        }
    }
}
