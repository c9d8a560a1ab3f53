/*
 * Contracts for one- and two-argument factories whose results pass through decorators, as
 * FactoryWithDecorators implements.
 */
namespace Galmeria.Container
{
	public interface IFactoryWithDecorators<in TArgument, out TReturn> {
		TReturn Create(ILifetime lifetime, TArgument argument);
	}

	public interface IFactoryWithDecorators<in TArgument1, in TArgument2, out TReturn> {
		TReturn Create(ILifetime lifetime, TArgument1 argument, TArgument2 argument2);
	}
}
