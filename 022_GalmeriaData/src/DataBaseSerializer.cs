/*
 * Connects file persistence to database documents: Serialize saves a given document under the file
 * name, and Deserialize creates an instance of the constructor's type and opens the file into it.
 */
using System;
using Galmeria.Studio.Solution;

namespace Galmeria.Data
{
    public class DataBaseSerializer : IObjectSerializer
    {
        private Type _Type;
        public DataBaseSerializer(Type type)
        {
            _Type = type;
        }
        #region IObjectSerializer Members
        public void Serialize(string file_name, object item)
        {
            DataBaseDocument d = item as DataBaseDocument;
            d.Save(file_name);
        }
        public object Deserialize(string file_name)
        {
            DataBaseDocument result = Activator.CreateInstance(_Type) as DataBaseDocument;
            result.Open(file_name);
            return result;
        }
        #endregion
    }
}
