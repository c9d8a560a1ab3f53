/*
 * Combines the category, change-notification and id contracts with a runtime type, a database
 * name, a serialization flag and an empty-object setter.
 */
using System.ComponentModel;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    public interface IDbObject: ICategoryProvider, INotifyPropertyChanged, IDbIdProvider
    {
        System.Type ObjectType();
        void SetEmptyObject(IDbObject emptyObject);

        string DbName { get; set; }
        bool IsDbSerialization { get; set; }
    }
}
