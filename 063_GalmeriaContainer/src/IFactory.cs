/*
 * Factories that create a value within a given lifetime from zero to five typed arguments, with
 * the lifetime always the first parameter. Arguments are contravariant and results covariant. So a
 * factory returning a derived type can stand in for one returning its base, and one accepting a
 * base argument can stand in for one accepting a derived argument.
 */
namespace Galmeria.Container
{
	public interface IFactory<out TReturn> {
		TReturn Create(ILifetime lifetime);
	}

	public interface IFactory<in TArgument, out TReturn> {
		TReturn Create(ILifetime lifetime, TArgument argument);
	}

	public interface IFactory<in TArgument1, in TArgument2, out TReturn> {
		TReturn Create(ILifetime lifetime, TArgument1 argument1, TArgument2 argument2);
	}

	public interface IFactory<in TArgument1, in TArgument2, in TArgument3, out TReturn> {
		TReturn Create(ILifetime lifetime, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3);
	}

	public interface IFactory<in TArgument1, in TArgument2, in TArgument3, in TArgument4, out TReturn> {
		TReturn Create(ILifetime lifetime, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4);
	}

	public interface IFactory<in TArgument1, in TArgument2, in TArgument3, in TArgument4, in TArgument5, out TReturn> {
		TReturn Create(ILifetime lifetime, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4, TArgument5 argument5);
	}
}
