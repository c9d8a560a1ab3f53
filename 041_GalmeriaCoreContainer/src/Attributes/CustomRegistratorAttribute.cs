namespace Galmeria.Core.Container.Attributes
{
    /// <summary>
    ///     Presents an interface impelmentation as the one conforming to
    ///     <see cref="ICustomRegistrator{TLifetimeTag}"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class CustomRegistratorAttribute : Attribute
    {
    }
}
