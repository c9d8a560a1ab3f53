/*
 * Factory contract for creating data fields, data types and data assemblies, and for creating an
 * IDataModel through CreateDataBase.
 */
namespace Galmeria.Data
{
    public interface IDataBaseFactory
    {
        IDataField CreateDataField();
        IDataType CreateDataType();
        IDataAssembly CreateDataAssembly();
        IDataModel CreateDataBase();
    }
}
