/*
 * Builds a new database document by creating an instance of the type given to the constructor and
 * calling its CreateNew before returning it.
 */
using System;
using Galmeria.Studio.Solution;

namespace Galmeria.Data
{
    public class DataBaseCreator : IObjectCreator
    {
        private Type _Type;
        public DataBaseCreator(Type type)
        {
            _Type = type;
        }

        #region IObjectCreator Members
        public virtual object Create()
        {
            DataBaseDocument result = Activator.CreateInstance(_Type) as DataBaseDocument;
            result.CreateNew();
            return result;
        }
        #endregion
    }
}
