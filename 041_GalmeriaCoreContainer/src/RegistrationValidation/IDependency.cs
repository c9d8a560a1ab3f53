/*
 * One dependency: its type and whether it is single or multiple.
 */
namespace Galmeria.Core.Container.RegistrationValidation
{

public enum DependencyType
{
    Single,
    Multiple,
}

public interface IDependency
{
    Type Type { get; }
    DependencyType DependencyType { get; }
}
}
