/*
 * Contracts exposing a count-type string, or a database-object reference with an empty reference.
 */
namespace Galmeria.Data
{
    public interface ISpecEquipCountProvider
    {
        string CountType { get; }
    }

    public interface IRefToDb
    {
        IDbObject RefToDb{ get; }

        IDbObject EmptyDbRef{ get; }
    }
}
