/*
 * Per-component data: type, single-instance flag and listed dependencies.
 */
namespace Galmeria.Core.Container.RegistrationValidation
{

public interface IRegistrationInfo
{
    Type ComponentType { get; }
    bool IsSingleInstance { get; }
    IReadOnlyList<IDependency> Dependencies { get; }
}
}
