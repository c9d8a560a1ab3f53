/*
 * Raises PredicateChanged with an id; the id-based Where overloads accept one.
 */
namespace Galmeria.DescriptionRouters.DescriptionRouters;

public interface IDescriptionNotifier<TId>
{
    event EventHandler<TId>? PredicateChanged;
}
