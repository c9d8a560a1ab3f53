using Galmeria.Container;

namespace Galmeria.Core.Container.RegistrationValidation
{
    /// <summary>
    ///     Validates registrations presented by an <see cref="IRegistrationMap"/>
    /// </summary>
    public interface IRegistrationValidator<in TLifetimeTag>
        where TLifetimeTag : ILifetimeTag
    {
        /// <summary>
        /// Reports invalid registrations by throwing instead of returning a result.
        /// </summary>
        void Validate(IRegistrationMap registrationMap);
    }
}
