using System.Xml.Serialization;

namespace Galmeria.Data
{
    /// <summary>
    /// A field that stores a file reference.
    /// </summary>
    public interface IDataFieldFileReference : IDataField
    {
        bool IsFixedPath { get; set; }
    }

    /// <summary>
    /// Тип поля ссылки в таблицу БД
    /// </summary>
    public enum DataFieldFileReferenceType
    {
        Table, 
        Graph,
        Image,
        Default
    }
}
