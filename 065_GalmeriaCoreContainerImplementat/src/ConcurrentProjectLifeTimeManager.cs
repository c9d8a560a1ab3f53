/*
 * Keeps at most one project lifetime scope, nested in the application lifetime, opened by
 * BeginLifeTimeAsync and disposed by EndLifeTimeAsync. Both methods take the same AsyncLock, so
 * calls from different threads run one at a time and see a consistent _projectLifetime. Calls must
 * alternate: a second begin, or an end with no open scope, throws. A scope creation failure whose
 * exception chain holds a file-open, incompatible-data or deserialization error is rethrown as
 * InvalidProjectException.
 */
using Nito.AsyncEx;
using Galmeria.Container;
using Galmeria.Container.Registration;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.Core.Container.Attributes;
using Galmeria.DataStream;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.Core.Container.Implementation
{
    /// <summary>
    /// The base implementation of <see cref="IConcurrentProjectLifeTimeManager"/>.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentProjectLifeTimeManager : IConcurrentProjectLifeTimeManager
    {
        public ConcurrentProjectLifeTimeManager(IAsyncLifetime lifetime)
        {
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));

            _lifetime = lifetime;
        }

        public async Task BeginLifeTimeAsync(IProjectConfiguration projectConfiguration)
        {
            Guard.ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));

            // The lock is held across the await, so a concurrent begin or end waits
            // until the scope is created or creation fails.
            using (await _syncRoot.LockAsync().ConfigureAwait(false))
            {
                if (_projectLifetime is not null)
                {
                    throw new Exception("ProjectLifeTime already started!");
                }

                // The new scope gets two instance registrations under IProjectLifetimeTag: the
                // configuration itself and its ProjectLocation.
                var registrations = ConstantList.Create<IRegistration>(
                    new InstanceRegistration<IProjectLifetimeTag>(projectConfiguration),
                    new InstanceRegistration<IProjectLifetimeTag>(projectConfiguration.ProjectLocation));

                try
                {
                    // _projectLifetime is assigned only when creation succeeds, so after a failure
                    // a later begin call can try again.
                    _projectLifetime = await _lifetime
                        .CreateAsyncLifetime<IProjectLifetimeTag>(registrations.AsReadOnly())
                        .ConfigureAwait(false);
                }
                catch (LifetimeCreationException ex)
                {
                    // When the chain holds a known project error, the helper throws
                    // InvalidProjectException and the rethrow below is not reached. Otherwise the
                    // original LifetimeCreationException propagates with its stack trace intact.
                    RethrowWrappedFileOpenExceptionIfPresent(ex);
                    throw;
                }
            }
        }

        public async Task EndLifeTimeAsync()
        {
            using (await _syncRoot.LockAsync().ConfigureAwait(false))
            {
                if (_projectLifetime is null)
                {
                    throw new Exception("ProjectLifeTime already stopped!");
                }

                // The field is cleared only after disposal completes. If DisposeAsync throws, the
                // scope stays set and a later end call disposes it again.
                await _projectLifetime.DisposeAsync().ConfigureAwait(false);
                _projectLifetime = null;
            }
        }

        /// <summary>
        /// Checks the exception and then each inner exception, outermost first, and throws for the
        /// first match. An outer CannotDeserializeException therefore wins over an inner
        /// CannotOpenFileException. The method returns normally when nothing matches.
        /// </summary>
        private static void RethrowWrappedFileOpenExceptionIfPresent(Exception exception)
        {
            foreach (Exception innerException in GetInnerExceptions(exception))
            {
                switch (innerException)
                {
                    case CannotOpenFileException ex:
                        throw new InvalidProjectException(ex.Message, ex);

                    case IncompatibleDataException ex:
                        throw new InvalidProjectException(Resources.Strings.TheProjectVersionIsNotSupportedInThisVersionOfTheProgram, ex);

                    case CannotDeserializeException ex:
                        throw new InvalidProjectException(Resources.Strings.IncorrectRepositoryFile, ex);
                }
            }
        }

        /// <summary>
        /// Yields the exception itself first, then each InnerException in turn until it reaches
        /// null.
        /// </summary>
        private static IEnumerable<Exception> GetInnerExceptions(Exception exception)
        {
            while (exception is not null)
            {
                yield return exception;
                exception = exception.InnerException!;
            }
        }

        private readonly IAsyncLifetime _lifetime;
        private readonly AsyncLock _syncRoot = new AsyncLock();

        /// <summary>
        /// Null while no project is open; read and written only under _syncRoot.
        /// </summary>
        private IAsyncNestedLifetime? _projectLifetime;
    }
}
