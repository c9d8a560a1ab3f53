namespace Galmeria.Acad
{
    /// <summary>
    /// Marks an object that lies on a schema rather than on a plan; plan checks skip it.
    /// </summary>
    public interface ISchemaObject
    {
    }
}
