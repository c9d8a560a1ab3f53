/*
 * A field is an item property that also exposes its data type. The field collection adds no
 * members.
 */
using Galmeria.Studio.Tree;
using Galmeria.Reflection;

namespace Galmeria.Data
{
    public interface IDataField : IItemProperty
    {
        IDataType DataType { get; }
    }

    public interface IDataFieldCollection : IItemCollection<IDataField>
    {
    }
}
