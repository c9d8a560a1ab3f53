/*
 * Looks up a comparator by type; the comparator is non-null whenever the lookup returns true.
 */
using System.Diagnostics.CodeAnalysis;
namespace Galmeria.ValueObjectsComparison;
public interface IConcurrentValueObjectsComparatorsProvider
{
    bool TryGetComparator(Type type, [MaybeNullWhen(false)] out IValueObjectComparator comparator);
}
