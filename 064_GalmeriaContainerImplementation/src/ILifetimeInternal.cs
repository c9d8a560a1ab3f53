/*
 * Internal contract every LifetimeBase fulfils: the nested-lifetime interfaces, typed resolution
 * with zero to five arguments, and tracking of an object for disposal. Each argument is handed to
 * Autofac as a parameter keyed by its generic type.
 */
namespace Galmeria.Container.Implementation
{
    internal interface ILifetimeInternal : INestedLifetime, IAsyncNestedLifetime
    {
        TReturn Resolve<TReturn>();

        TReturn Resolve<TReturn, TArgument>(TArgument argument);

        TReturn Resolve<TReturn, TArgument1, TArgument2>(TArgument1 argument1, TArgument2 argument2);

        TReturn Resolve<TReturn, TArgument1, TArgument2, TArgument3>(TArgument1 argument1, TArgument2 argument2,
            TArgument3 argument3);

        TReturn Resolve<TReturn, TArgument1, TArgument2, TArgument3, TArgument4>(TArgument1 argument1,
            TArgument2 argument2,
            TArgument3 argument3, TArgument4 argument4);

        TReturn Resolve<TReturn, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5>(TArgument1 argument1,
            TArgument2 argument2,
            TArgument3 argument3, TArgument4 argument4, TArgument5 argument5);

        /// <summary>
        /// In LifetimeBase, objects implementing neither IDisposable nor IAsyncDisposable are
        /// ignored.
        /// </summary>
        void AddForDispose(object candidate);
    }
}
