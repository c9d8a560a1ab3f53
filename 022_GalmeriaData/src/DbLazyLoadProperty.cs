using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace Galmeria.Data {
    /// <summary>
    /// Holds one lazily loaded value of a database field for each owning object, keyed by the
    /// owner's reference, so one instance can be shared by all owners.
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

                // The first read goes to storage unless SetValue was called first; after that
                // the cached value is returned.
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
                // Sets IsLoaded, so a later read returns this value instead of loading it from
                // storage.
                Value = value;
                IsLoaded = true;
            }
        }

        readonly ConditionalWeakTable<object, LazyValue> _values = new ConditionalWeakTable<object, LazyValue>();
       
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
            // Owners are told apart by reference, even when their hash codes are equal; an entry
            // goes away with its owner.
            return _values.GetValue(owner, key => new LazyValue(_fieldName, _defVal, this));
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
