namespace Galmeria.Core.Container.Attributes
{
    /// <summary>
    ///     Presents an interface impelmentation as the one conforming to <see cref="IAssemblyValidator"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class AssemblyValidatorAttribute : Attribute
    {
    }
}
