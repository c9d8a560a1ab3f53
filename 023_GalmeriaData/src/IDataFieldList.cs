/*
 * Relation field for a list of objects that adds a settable ordering flag.
 */
namespace Galmeria.Data
{
    public interface IDataFieldList:IDataFieldRelation
    {
        bool IsOrdered { get; set;}

    }
}
