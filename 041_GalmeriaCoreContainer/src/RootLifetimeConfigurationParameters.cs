/*
 * Immutable settings for the root lifetime: extra registrations, a list of assembly interception
 * exception strings, and a switch for logging interception.
 */
using Galmeria.Container;

using Guard;

namespace Galmeria.Core.Container
{
    public sealed class RootLifetimeConfigurationParameters
    {
        public IReadOnlyList<IRegistration> AdditionalRegistrations { get; }
        public IReadOnlyList<string> AssemblyInterceptionExceptions { get; }
        public bool EnableLoggingIntercepting { get; }

        public RootLifetimeConfigurationParameters(
            IReadOnlyList<IRegistration> additionalRegistrations,
            IReadOnlyList<string> assemblyInterceptionExceptions,
            bool enableLoggingIntercepting)
        {
            // Both lists must be non-null but may be empty; they are stored by reference, so later
            // changes to a mutable list passed in stay visible here.
            Guard.ThrowIf.Argument.IsNull(additionalRegistrations);
            Guard.ThrowIf.Argument.IsNull(assemblyInterceptionExceptions);
            
            AdditionalRegistrations = additionalRegistrations;
            AssemblyInterceptionExceptions = assemblyInterceptionExceptions;
            EnableLoggingIntercepting = enableLoggingIntercepting;
        }
    }
}
