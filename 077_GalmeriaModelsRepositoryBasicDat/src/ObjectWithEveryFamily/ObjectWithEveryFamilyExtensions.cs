/*
 * Resolves a field value that may sit several objects away from the starting object, by following
 * parent links and references. TryGetPropertyValue takes the identifiers of the nested field in
 * order. For each one, TryLocate picks the object that holds the family, and the value is then
 * read from that object's FamiliesPropertyValuesProvider. Every value before the last must be a
 * reference that resolves, and it becomes the start for the next identifier. A failure at any step
 * gives false with a null value.
 */
namespace Galmeria.ModelsRepository.BasicData.ObjectWithEveryFamily
{
    using System.Diagnostics.CodeAnalysis;
    using Galmeria.ModelsRepository.DataProvider;

    public static class ObjectWithEveryFamilyExtensions
    {
        /// <summary>
        /// Follows a nested field: each identifier is looked up on the object its location names (the
        /// object itself, a parent at a given level, or the nearest one that has the family), and every
        /// identifier but the last must lead through a reference to the next object.
        /// </summary>
        public static bool TryGetPropertyValue(this IObjectWithEveryFamily objectWithEveryFamily, NestedFamilyFieldIdentifier fieldIdentifier,
            [MaybeNullWhen(false)] out object value)
        {
            Guard.ThrowIf.Argument.IsNull(objectWithEveryFamily, nameof(objectWithEveryFamily));
            Guard.ThrowIf.Argument.IsNull(fieldIdentifier, nameof(fieldIdentifier));

            // Set before any early return, so a false result always leaves value null.
            value = null;
            IObjectWithEveryFamily? current = objectWithEveryFamily;
            var identifiers = fieldIdentifier.IdentifiersHierarchy;
            // An empty hierarchy skips the loop and falls through to the final false.
            for (var i = 0; i < identifiers.Count; i++)
            {
                var identifier = identifiers[i];
                if (!TryLocate(current, identifier, out var owner) ||
                    !owner.FamiliesPropertyValuesProvider.TryGetValue(identifier, out var fieldValue))
                {
                    return false;
                }

                if (i == identifiers.Count - 1)
                {
                    // Only the wrapped value is returned, never the referenced object. For
                    // example, a ValueWithReferenceObject whose Value is an id and whose Reference
                    // is object B yields the id.
                    value = fieldValue is ValueWithReferenceObject withReference ? withReference.Value : fieldValue;
                    return true;
                }

                // To continue, the value must be a wrapper with a non-null Reference whose TryGet
                // succeeds. With identifiers [A, C], A is read on the start object, and its
                // reference gives object B; C is then located starting from B.
                if (fieldValue is not ValueWithReferenceObject { Reference: { } reference } || !reference.TryGet(out current))
                {
                    return false;
                }
            }

            // Reached only when the hierarchy is empty, since the last identifier always returns
            // inside the loop.
            return false;
        }

        private static bool TryLocate(IObjectWithEveryFamily? start, FamilyFieldIdentifier identifier, [MaybeNullWhen(false)] out IObjectWithEveryFamily owner)
        {
            owner = start;
            switch (identifier.FamilyLocation.Location)
            {
                case FamilyLocation.Self:
                    return owner is not null;

                case FamilyLocation.SpecificLevel:
                    // Level 0 keeps the start object and level 2 climbs two parents. Running out
                    // of parents first sets owner to null, and the lookup fails.
                    for (var level = 0u; level < identifier.FamilyLocation.Level && owner is not null; level++)
                    {
                        owner = owner.TryGetParentObject(out var parent) ? parent : null;
                    }

                    return owner is not null;

                case FamilyLocation.ParentAnyLevel:
                    // The start object itself is never searched here: the AnyLevel search begins
                    // at its parent, or fails when it has none.
                    owner = owner is not null && owner.TryGetParentObject(out var firstParent) ? firstParent : null;
                    goto case FamilyLocation.AnyLevel;

                case FamilyLocation.AnyLevel:
                    // Takes the nearest object, the start included, whose provider contains the
                    // family's facade id, and climbs until it finds one or runs out of parents.
                    while (owner is not null && !owner.FamiliesPropertyValuesProvider.Contains(identifier.FacadeId))
                    {
                        owner = owner.TryGetParentObject(out var parent) ? parent : null;
                    }

                    return owner is not null;

                default:
                    // An unrecognised location fails, with a null owner.
                    owner = null;
                    return false;
            }
        }
    }
}
