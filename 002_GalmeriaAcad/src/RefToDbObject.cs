/*
 * Base class for objects that refer to a database object by id. Derived classes supply the id
 * through GetDbId and a blank object through EmptyDbRef; both throw unless overridden. DbRef loads
 * the object through the database proxy and caches it, reloads when the id changes, and falls back
 * to the blank object when nothing is found. The interface members turn any exception into null.
 */
using System;
using Galmeria.Data;
using Galmeria.Reflection;

namespace Galmeria.Acad
{
    public class RefToDbObject : IRefToDb
    {
        /// <summary>
        /// Cache only; it is not serialized, so it is null after deserialization and is reloaded on
        /// first access.
        /// </summary>
        [NonSerialized] 
        private IDbObject _dbRef;

        protected virtual IDbObject EmptyDbRef()
        {
            string errorMessage = string.Format("Method CreateDbRef not implemented in {0}", GetType().Name);
            throw new Exception(errorMessage);
        }

        IDbObject IRefToDb.EmptyDbRef
        {
            get
            {
                try
                {
                    return EmptyDbRef();
                }
                catch
                {
                    return null;
                }
            }
        }

        IDbObject IRefToDb.RefToDb
        {
            get
            {
                // GetDbId is called once only to see whether it throws; DbRef then calls it again
                // to load.
                try
                {
                    GetDbId();
                }
                catch (Exception) 
                {
                    return null;
                }
                return DbRef;
            }
        }

        protected virtual int GetDbId()
        {
            string errorMessage = string.Format("Method GetDbId not implemented in {0}", GetType().Name);
            throw new Exception(errorMessage);
        }

        /// <summary>
        /// Always throws here.
        /// </summary>
        public IDbObject Db
        {
            get
            {
                string errorMessage = string.Format("Property Db not implemented in {0}", GetType().Name);
                throw new Exception(errorMessage);
            }
        }

        protected IDbObject DbRef
        {
            get
            {
                int dbId = GetDbId();
                // Example: if the cached object has DbId 5 and GetDbId returns 7, the object for 7
                // is loaded; if GetDbId returns 5, the cache is returned.
                if (_dbRef != null && _dbRef.DbId == dbId)
                    return _dbRef;
                LoadDbObject(dbId);
                return _dbRef;
            }
        }

        private void LoadDbObject(int dbId)
        {
            _dbRef = null;
            // A blank object is made only to learn which type to request.
            Type objType = EmptyDbRef().GetType();
            IDataObject objectProxy = ToolwareModule.DatabaseProxy.GetDataObject(objType, dbId);
            if (objectProxy != null)
            {
                _dbRef = objectProxy.Object as IDbObject;
            }
            if (_dbRef == null)
            {
                _dbRef = EmptyDbRef();
            }
        }
    }
}
