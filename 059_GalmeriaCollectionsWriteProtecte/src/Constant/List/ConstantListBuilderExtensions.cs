/*
 * Lets a ConstantList builder append a ReadOnlyList's contents after checking that the list is
 * initialized and the builder has not been moved.
 */
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Guard;

namespace Galmeria.Collections.WriteProtected.Constant.List;

public static class ConstantListBuilderExtensions
{
    public static void AddRangeReadOnly<T>(this ConstantList<T>.Builder listBuilder, ReadOnlyList<T> items)
    {
        Guard.ThrowIf
            .Argument
            .IsStructNotInitialized(items.IsValid, nameof(items));

        // The builder arrives by value, but the copy shares the same List<T>, so the items added
        // here reach the caller's builder.
        listBuilder.ThrowIfAlreadyMoved();

        listBuilder.AddRange(items.AsReadOnly());
    }
}
