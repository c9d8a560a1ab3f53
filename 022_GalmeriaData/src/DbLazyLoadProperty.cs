using System;
using System.Collections.Generic;
using System.Text;

namespace Galmeria.Data {
    /// <summary>
    /// Holds one lazily loaded value of a database field for each owning object, keyed by the
    /// owner's hash code, so one instance can be shared by all owners.
    /// </summary>
    public class DbLazyLoadProperty<T> : IDbLazyLoadProperty
    {
        private readonly string _fieldName;
        private readonly T _defVal;

        private class LazyValue {
            private readonly string _fieldName;

            public DbLazyLoadProperty<T> Owner { get; set; }

            public LazyValue(string fieldName, T defVal, DbLazyLoadProperty<T> owner)
            {
                Owner = owner;
                _fieldName = fieldName;
                // Value starts as a WeakReference to the default, not the default itself; it is
                // replaced only by a load or by SetValue.
                Value = new WeakReference(defVal);
            }

            private object Value {
                get;
                set;
            }

            private bool IsLoaded {
                get;
                set;
            }

            public IDataObject DataObject { 
                get;set;
            }

            public T GetValue() {

                // The first read always goes to storage, even after SetValue, and overwrites
                // whatever SetValue stored; after that the cached value is returned.
                if (!IsLoaded) {
                    // DataObject must be set through SetDataObject before the first read,
                    // otherwise this dereferences null.
                    var dataField = DataObject.DataType.DataFields[_fieldName] as DataFieldPrimitive;
                    Value = Owner.Convert(dataField.GetLazyField(DataObject as DataObject));
                    IsLoaded = true;
                }
                return (T)Value;
            }

            public void SetValue(T value) {
                // Does not set IsLoaded, so a later first read still replaces this value from
                // storage.
                Value = value;
            }
        }

        readonly Dictionary<int, LazyValue> _values = new Dictionary<int, LazyValue>();
       
        public DbLazyLoadProperty(string fieldName, T defVal) {
            _fieldName = fieldName;
            _defVal = defVal;
        }

        public T GetValue(object owner)
        {

            var value = GetLazyValue(owner);
            return value.GetValue();
        }

        public void SetValue(object owner, T value) {

            var lazyValue = GetLazyValue(owner);
            lazyValue.SetValue(value);
        }

        /// <summary>
        /// Override to turn the raw stored field into T; the default is a plain cast.
        /// </summary>
        protected virtual T Convert(object getLazyField) {
            return (T)getLazyField;
        }

        private LazyValue GetLazyValue(object owner)
        {
            LazyValue val;
            // Owners with equal hash codes share one cached value, and entries are never removed.
            if (!_values.TryGetValue(owner.GetHashCode(), out val))
            {
                val = new LazyValue(_fieldName, _defVal, this);
                _values.Add(owner.GetHashCode(), val);
            }
            return val;
        }

        #region IDbLazyLoadProperty Members

        void IDbLazyLoadProperty.SetDataObject(object owner, IDataObject dataObject)
        {
            var lazyValue = GetLazyValue(owner);
            lazyValue.DataObject = dataObject;
        }


        #endregion
    }



    }
