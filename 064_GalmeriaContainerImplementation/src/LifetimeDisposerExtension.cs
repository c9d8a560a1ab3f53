/*
 * Adds Autofac activation middleware so each new instance is tracked for disposal by a lifetime
 * rather than by Autofac. Around activation it resolves an ILifetimeCorrector for the
 * registration, which may make an ancestor lifetime current. Afterwards it adds the instance to
 * whichever lifetime ILifetimeInternal then resolves to.
 */
using System;

using Autofac;
using Autofac.Builder;
using Autofac.Core;
using Autofac.Core.Resolving.Pipeline;

using Guard;

namespace Galmeria.Container.Implementation
{
    public static class LifetimeDisposerExtension
    {
        public static IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle>
            CustomLifetimeControl<TLimit, TActivatorData, TRegistrationStyle>(
                this IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> builder)
        {
            ThrowIf.Argument.IsNull(builder, nameof(builder));

            // Without a predicate every instance is tracked.
            return CustomLifetimeControl(builder, () => false);
        }

        public static IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle>
            CustomLifetimeControl<TLimit, TActivatorData, TRegistrationStyle>(
                this IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> builder,
                Func<bool> isExternal)
        {
            ThrowIf.Argument.IsNull(builder, nameof(builder));
            ThrowIf.Argument.IsNull(isExternal, nameof(isExternal));

            // Runs at the end of the Activation phase; after next(context) returns,
            // context.Instance holds the new instance.
            builder.ConfigurePipeline(p =>
                p.Use(PipelinePhase.Activation, MiddlewareInsertionMode.EndOfPhase,
                    (context, next) =>
                    {
                        using (context.Resolve<ILifetimeCorrector>(
                                   new TypedParameter(typeof(IComponentRegistration), context.Registration)))
                        {
                            next(context);

                            // Asked after each activation, so its answer may change between
                            // resolutions; true leaves disposal to someone else.
                            if (isExternal())
                            {
                                return;
                            }

                            // Resolved while the corrector is still active, so it yields the
                            // lifetime the corrector made current.
                            context.Resolve<ILifetimeInternal>().AddForDispose(context.Instance!);
                        }
                    }));

            return builder;
        }
    }
}
