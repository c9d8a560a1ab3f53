namespace Galmeria.Data
{
    /// <summary>
    /// Marks a table whose objects are no equipment of the specification: they cannot be added
    /// to it as extra equipment.
    /// </summary>
    public interface INotSpecExtraEquipment
    {
    }
}
