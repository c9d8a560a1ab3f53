/*
 * Wraps a category's text as a value object whose equality and hash both use the ordinal text, so
 * names that differ only in case are different categories.
 */
using Galmeria.ModelsRepository.BasicData.Resources;
using Guard;
using System;


namespace Galmeria.ModelsRepository.BasicData;

public sealed class CategoryName : IEquatable<CategoryName>
{
    public CategoryName(string name)
    {
        // Null is rejected so that Equals and GetHashCode can read Name without further checks.
        ThrowIf.Argument.IsNull(name, nameof(name));

        Name = name;
    }


    public string Name { get; }


    public bool Equals(CategoryName? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return Name == other.Name;
    }

    public override bool Equals(object? obj)
    {
        return ReferenceEquals(this, obj) || (obj is CategoryName other && Equals(other));
    }

    public override int GetHashCode()
    {
        return Name.GetHashCode(StringComparison.Ordinal);
    }
}
