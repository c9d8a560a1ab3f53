// Studio SDK: how a document type makes a new object and reads and writes it as a file.
namespace Galmeria.Studio.Solution
{
    /// <summary>Makes a new object of a document type.</summary>
    public interface IObjectCreator
    {
        object Create();
    }

    /// <summary>Writes an object of a document type to a file and reads it back.</summary>
    public interface IObjectSerializer
    {
        void Serialize(string file_name, object item);

        object Deserialize(string file_name);
    }
}
