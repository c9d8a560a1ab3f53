namespace Galmeria.RBim.RPlatform.General
{
    /// <summary>
    /// A family instance wrapped as a typed domain object.
    /// </summary>
    public interface ITypedRevitFamilyInstance : ITypedRevitElement, IRevitFamilyInstance
    {
    }
}
