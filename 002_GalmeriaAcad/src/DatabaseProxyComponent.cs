/*
 * Sends data lookups and interactive record selection to the active data source for a type, or for
 * DeviceAssembly when the type is null. Selection methods return null, or -1 for ids, when no data
 * model is loaded, no source is found or nothing is selected. Object-returning selections load the
 * chosen record's value and, if it implements IDbIdProvider, stamp it with the record id. Table
 * selections return the record's Object instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Galmeria.ModuleBase;
using Galmeria.Data;
using Galmeria.Acad;

namespace Galmeria.Acad
{
    public class DatabaseProxyComponent : CwComponent
    {
        [Galmeria.Platform.ModuleBase.NotCheckedFieldOrPropCwComponentAttribute]
        private Assembly _deviceAssembly;

        public override int initialize()
        {
            return 1;
        }

        public IDataObject GetDataObject(Type table, int dbId)
        {
            // Unlike the selection methods, this does not check AddIn.DataModel; a missing source
            // or table gives null.
            var db = GetDb(table);
            if (db == null)
            {
                return null;
            }

            IDataTypedSource srcTb = db.DataTypedSources[table];

            if (srcTb == null)
            {
                return null;
            }

            return srcTb.GetDataObject(dbId);
        }


        public int SetObjectDbIdByUser(IRefToDb acadWrp, string dbFilter)
        {
            if (AddIn.DataModel == null)
                return -1;

            // The wrapper's empty database reference only supplies the record type that picks the
            // source and the selection table.
            if (acadWrp.EmptyDbRef == null)
            {
                return -1;
            }

            var ds = GetDb((acadWrp.EmptyDbRef).GetType());

            IDataObject doj = null;
            if (ds != null)
            {
                // The filter is applied only when it is non-empty and UGO filters are switched on;
                // otherwise the plain selection is shown.
                if (string.IsNullOrEmpty(dbFilter) || !ToolwareModule.UgoBase.IsUseUgoFilters)
                {
                    doj = ds.UserSelect((acadWrp.EmptyDbRef).GetType());
                }
                else
                {
                    doj = ds.UserSelect((acadWrp.EmptyDbRef).GetType(), dbFilter);
                }
            }

            // The chosen id is written to wrappers that implement IDbIdProvider and is also
            // returned.
            if (doj != null)
            {
                if (acadWrp is IDbIdProvider)
                {
                    (acadWrp as IDbIdProvider).DbId = doj.Id;
                }

                return doj.Id;
            }
            return -1;
        }

        public object SelectDbObject(Type dbType, UserSelectPredicate constraintsPredicate, int dbId = -1)
        {
            if (AddIn.DataModel == null)
                return null;

            IDataSource ds = GetDb(dbType);
            if (ds == null) 
                return null;

            IDataObject doj = null;
            // dbId is passed on to the selection, with -1 as its default.
            doj = ds.UserSelect(dbType, constraintsPredicate, null, dbId);
            if (doj == null) 
                return null;

            var res = doj.LoadValue(true);
            IDbIdProvider db = res as IDbIdProvider;
            if(db != null)
            {
                db.DbId = doj.Id;
            }
            return res;
        }

        public object SelectDbObject<T>(Predicate<T> constraintsPredicate) where T : class
        {
            return SelectDbObject(constraintsPredicate, null);
        }

        public object SelectDbObject<T>(Predicate<T> constraintsPredicate, NewFiltredObjectDelegate newFiltredObjectDelegate) where T : class
        {
            if (AddIn.DataModel == null)
                return null;

            Type dbType = typeof(T);

            IDataSource ds = GetDb(dbType);
            if (ds == null) return null;

            IDataObject doj = null;
            doj = ds.UserSelect<T>(constraintsPredicate, newFiltredObjectDelegate);
            if (doj == null) return null;

            var res = doj.LoadValue(true);
            IDbIdProvider db = res as IDbIdProvider;
            if (db != null)
            {
                db.DbId = doj.Id;
            }
            return res;
        }

        /// <summary>
        /// Returns the selected record without loading its value or setting a DbId; the public
        /// overload passes no new-object delegate.
        /// </summary>
        private IDataObject SelectDataObject<T>(Predicate<T> constraintsPredicate, NewFiltredObjectDelegate newFiltredObjectDelegate, int dbId = -1) where T : class
        {
            if (AddIn.DataModel == null)
                return null;

            var dbType = typeof(T);

            var ds = GetDb(dbType);
            if (ds == null)
                return null;

            return ds.UserSelect<T>(constraintsPredicate, newFiltredObjectDelegate, dbId);
        }

        public IDataObject SelectDataObject<T>(Predicate<T> constraintsPredicate, int dbId = -1) where T : class
        {
            return SelectDataObject(constraintsPredicate, null, dbId);
        }

        public IDataObject SelectDataObject(Type type)
        {
            if (AddIn.DataModel == null)
                return null;

            var ds = GetDb(type);
            if (ds == null)
                return null;

            return ds.UserSelect(type);
        }






        public object SelectDbObject(Type type)
        {
            if (AddIn.DataModel == null)
                return null;

            IDataObject doj = null;
            var ds = GetDb(type);
            if (ds == null)
                return null;

            // A null type selects from the DeviceAssembly source with no type filter; in both
            // cases the tree opens fully expanded.
            if (type != null)
                doj = ds.UserSelect(type, TreeState.ExpandAll);
            else
                doj = ds.UserSelect(TreeState.ExpandAll);

            if (doj != null)
            {
                var res = doj.LoadValue(true);
                IDbIdProvider db = res as IDbIdProvider;
                if (db != null)
                {
                    db.DbId = doj.Id;
                }
                return res;
            }

            return null;
        }


        //NOTE: отказ от T, в классах должен быть литерал определяющий тип
        public object SelectDbObjectFromTables(List<Type> types, UserSelectPredicate predicate)
        {
            if (AddIn.DataModel == null)
                return null;

            // The source is resolved from the first type only and then asked to select across all
            // listed types; an empty list gives null.
            if (types.Count == 0)
                return null;

            IDataObject doj = null;
            var ds = GetDb(types[0]);
            if (ds == null)
                return null;

            doj = ds.UserSelect(types.ToArray(), predicate);
            
            if (doj != null)
            {
                // Returns the record's Object without LoadValue and without setting DbId, unlike
                // SelectDbObject.
                return doj.Object;
            }

            return null;
        }



        public object SelectDbObjectFromTables(List<Type> types)
        {
            return SelectDbObjectFromTables(types, null);
        }



        public Assembly DeviceAssembly
        {
            get { return _deviceAssembly; }
            set { _deviceAssembly = value; }
        }


        /// <summary>
        /// A null type falls back to the source for DeviceAssembly, which stays null until
        /// assigned.
        /// </summary>
        public IDataSource GetDb(Type type)
        {
            if (type != null)
            {
                return AddIn.GetActiveSource(type);
            }
            else
            {
                return AddIn.GetActiveSource(DeviceAssembly);
            }
        }
    }
}
