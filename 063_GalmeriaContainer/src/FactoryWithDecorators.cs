/*
 * Builds an object through an inner factory, then passes it through every decorator that a second
 * factory returns, each one wrapping the result of the one before. Both factories get the same
 * lifetime. The decorator list is requested again on each Create call, only after the target
 * exists. The two classes differ only in how many arguments reach the inner factory; only the
 * lifetime is checked for null.
 */
namespace Galmeria.Container
{
	public abstract class FactoryWithDecorators<TArgument, TReturn> : IFactoryWithDecorators<TArgument, TReturn> {
		private readonly IFactory<TArgument, TReturn> _factory;
		private readonly IFactory<IReadOnlyList<IDecorator<TReturn>>> _decoratorsFactory;

		protected FactoryWithDecorators(IFactory<TArgument, TReturn> factory, IFactory<IReadOnlyList<IDecorator<TReturn>>> decoratorsFactory) {
			Guard.ThrowIf.Argument.IsNull(factory);
			Guard.ThrowIf.Argument.IsNull(decoratorsFactory);

			_decoratorsFactory = decoratorsFactory;
			_factory = factory;
		}

		public TReturn Create(ILifetime lifetime, TArgument argument) {
			Guard.ThrowIf.Argument.IsNull(lifetime);

			TReturn target = _factory.Create(lifetime, argument);
			IReadOnlyList<IDecorator<TReturn>> decorators = _decoratorsFactory.Create(lifetime);

			// Order matters: the first decorator in the list wraps the raw target and the last one
			// yields the returned object, while an empty list returns the target unchanged.
			foreach (IDecorator<TReturn> decorator in decorators) {
				target = decorator.Decorate(target);
			}

			return target;
		}
	}

	public abstract class FactoryWithDecorators<TArgument1, TArgument2, TReturn> : IFactoryWithDecorators<TArgument1, TArgument2, TReturn> {
		private readonly IFactory<TArgument1, TArgument2, TReturn> _factory;
		private readonly IFactory<IReadOnlyList<IDecorator<TReturn>>> _decoratorsFactory;

		protected FactoryWithDecorators(IFactory<TArgument1, TArgument2, TReturn> factory, IFactory<IReadOnlyList<IDecorator<TReturn>>> decoratorsFactory) {
			Guard.ThrowIf.Argument.IsNull(factory);
			Guard.ThrowIf.Argument.IsNull(decoratorsFactory);

			_decoratorsFactory = decoratorsFactory;
			_factory = factory;
		}

		public TReturn Create(ILifetime lifetime, TArgument1 argument1, TArgument2 argument2) {
			Guard.ThrowIf.Argument.IsNull(lifetime);

			TReturn target = _factory.Create(lifetime, argument1, argument2);
			IReadOnlyList<IDecorator<TReturn>> decorators = _decoratorsFactory.Create(lifetime);

			foreach (IDecorator<TReturn> decorator in decorators) {
				target = decorator.Decorate(target);
			}

			return target;
		}
	}
}
