/*
 * Implements the container's factory interfaces for zero to five arguments by turning the lifetime
 * passed to each call into the container's internal lifetime and resolving TReturn there with the
 * arguments. It also adds two decorating factories that pass a factory and a factory of the
 * lifetime's decorators to their base class. Every Create goes through Factory.Of, so all arities
 * share one way of reaching the lifetime.
 */
using System.Collections.Generic;

using Guard;

namespace Galmeria.Container.Implementation
{
    /// <summary>
    /// The container's factories: each Create resolves TReturn from the lifetime it is given, the
    /// arguments bound by their declared types.
    /// </summary>
    internal sealed class Factory<TReturn> : IFactory<TReturn>
    {
        /// <summary>
        /// The factory holds no state, so one instance serves any lifetime; the lifetime given on
        /// each call is where TReturn is resolved.
        /// </summary>
        public TReturn Create(ILifetime lifetime) => Factory.Of(lifetime).Resolve<TReturn>();
    }

    internal sealed class Factory<TArgument, TReturn> : IFactory<TArgument, TReturn>
    {
        /// <summary>
        /// The argument type comes after TReturn in Resolve's type list, the reverse of the
        /// factory's own order; the higher arities below follow the same pattern.
        /// </summary>
        public TReturn Create(ILifetime lifetime, TArgument argument) =>
            Factory.Of(lifetime).Resolve<TReturn, TArgument>(argument);
    }

    internal sealed class Factory<TArgument1, TArgument2, TReturn> : IFactory<TArgument1, TArgument2, TReturn>
    {
        public TReturn Create(ILifetime lifetime, TArgument1 argument1, TArgument2 argument2) =>
            Factory.Of(lifetime).Resolve<TReturn, TArgument1, TArgument2>(argument1, argument2);
    }

    internal sealed class Factory<TArgument1, TArgument2, TArgument3, TReturn> : IFactory<TArgument1, TArgument2, TArgument3, TReturn>
    {
        public TReturn Create(ILifetime lifetime, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3) =>
            Factory.Of(lifetime).Resolve<TReturn, TArgument1, TArgument2, TArgument3>(argument1, argument2, argument3);
    }

    internal sealed class Factory<TArgument1, TArgument2, TArgument3, TArgument4, TReturn> :
        IFactory<TArgument1, TArgument2, TArgument3, TArgument4, TReturn>
    {
        public TReturn Create(ILifetime lifetime, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3,
            TArgument4 argument4) =>
            Factory.Of(lifetime).Resolve<TReturn, TArgument1, TArgument2, TArgument3, TArgument4>(argument1, argument2,
                argument3, argument4);
    }

    internal sealed class Factory<TArgument1, TArgument2, TArgument3, TArgument4, TArgument5, TReturn> :
        IFactory<TArgument1, TArgument2, TArgument3, TArgument4, TArgument5, TReturn>
    {
        public TReturn Create(ILifetime lifetime, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3,
            TArgument4 argument4, TArgument5 argument5) =>
            Factory.Of(lifetime).Resolve<TReturn, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5>(argument1,
                argument2, argument3, argument4, argument5);
    }

    /// <summary>
    /// The decorating factories of 063 over the container's factories; the decorators are every
    /// IDecorator&lt;TReturn&gt; of the lifetime.
    /// </summary>
    internal sealed class DecoratingFactory<TArgument, TReturn> : FactoryWithDecorators<TArgument, TReturn>
    {
        /// <summary>
        /// Only forwards both factories; all behavior comes from the base class, and this type only
        /// fixes the generic shapes.
        /// </summary>
        public DecoratingFactory(IFactory<TArgument, TReturn> factory,
            IFactory<IReadOnlyList<IDecorator<TReturn>>> decoratorsFactory) : base(factory, decoratorsFactory)
        {
        }
    }

    internal sealed class DecoratingFactory<TArgument1, TArgument2, TReturn> : FactoryWithDecorators<TArgument1, TArgument2, TReturn>
    {
        public DecoratingFactory(IFactory<TArgument1, TArgument2, TReturn> factory,
            IFactory<IReadOnlyList<IDecorator<TReturn>>> decoratorsFactory) : base(factory, decoratorsFactory)
        {
        }
    }

    internal static class Factory
    {
        /// <summary>
        /// The lifetimes the container hands out are its own.
        /// </summary>
        internal static ILifetimeInternal Of(ILifetime lifetime)
        {
            ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));

            // A direct cast rather than "as", so a non-null ILifetime that is not an
            // ILifetimeInternal throws InvalidCastException here instead of becoming null.
            return (ILifetimeInternal)lifetime;
        }
    }
}
