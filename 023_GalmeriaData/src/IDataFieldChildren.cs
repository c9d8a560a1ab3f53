/*
 * Relation field for child objects that adds a settable ordering flag.
 */
namespace Galmeria.Data
{
    public interface IDataFieldChildren : IDataFieldRelation
    {
        bool IsOrdered { get; set; }
    }
}
