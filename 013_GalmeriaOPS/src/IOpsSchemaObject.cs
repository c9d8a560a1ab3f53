namespace Galmeria.OPS
{
    /// <summary>
    /// Marks the OPS objects that take part in the structural schema of the system (the network controllers).
    /// </summary>
    public interface IOpsSchemaObject
    {
    }
}
