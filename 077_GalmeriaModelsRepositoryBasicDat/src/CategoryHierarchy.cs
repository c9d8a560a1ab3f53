/*
 * Wraps an ordered list of category names and gives it value semantics. The top level sits at
 * index 0 and the bottom level at the last index. Two hierarchies are equal when their names match
 * in the same order. Whether the Hidden built-in category appears anywhere is computed once, in
 * the constructor.
 */
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.Collections.WriteProtected.Constant.List;
using System;
using System.Linq;
using Guard;
using Galmeria.Scaffolding;


namespace Galmeria.ModelsRepository.BasicData;

public sealed class CategoryHierarchy : IEquatable<CategoryHierarchy>
{
    private readonly ConstantList<CategoryName> _hierarchy;


    public CategoryHierarchy(ConstantList<CategoryName> hierarchy)
    {
        // A default, uninitialized ConstantList is rejected before anything reads it.
        ThrowIf.Argument.IsStructNotInitialized(hierarchy.IsValid, nameof(hierarchy));

        _hierarchy = hierarchy;

        IsHidden = _hierarchy.Any(h => h.Equals(BuiltInCategories.Hidden));
    }


    public ReadOnlyList<CategoryName> Hierarchy => _hierarchy;

    public bool IsHidden { get; }


    public CategoryName TopLevel()
    {
        return Hierarchy[0];
    }

    public CategoryName BottomLevel()
    {
        return Hierarchy[^1];
    }


    public bool Equals(CategoryHierarchy? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return Hierarchy.SequenceEqual(other.Hierarchy);
    }

    public override bool Equals(object? obj)
    {
        return ReferenceEquals(this, obj) || (obj is CategoryHierarchy other && Equals(other));
    }

    /// <summary>
    /// Folds each name's hash into the running value in order, so the hash agrees with the
    /// order-sensitive SequenceEqual in Equals; for an empty hierarchy it stays 0.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = 0;

        foreach (var item in Hierarchy)
        {
            hash = HashCode.Combine(hash, item.GetHashCode());
        }

        return hash;
    }
}
