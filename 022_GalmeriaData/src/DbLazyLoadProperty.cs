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

            public WeakReference OwnerObject { get; set; }

            public LazyValue Next { get; set; }
        }

        readonly Dictionary<int, LazyValue> _values = new Dictionary<int, LazyValue>();
        private int _entryCount;
        private int _sweepAt;
       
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
            // Owners with equal hash codes are chained under one key and told apart by reference;
            // entries whose owner has been collected are dropped from time to time.
            LazyValue head;
            _values.TryGetValue(owner.GetHashCode(), out head);
            for (val = head; val != null; val = val.Next)
            {
                if (ReferenceEquals(val.OwnerObject.Target, owner))
                    return val;
            }
            if (_entryCount >= _sweepAt)
            {
                RemoveCollectedOwners();
                _sweepAt = _entryCount * 2 + 1;
                _values.TryGetValue(owner.GetHashCode(), out head);
            }
            val = new LazyValue(_fieldName, _defVal, this) { OwnerObject = new WeakReference(owner), Next = head };
            _values[owner.GetHashCode()] = val;
            _entryCount++;
            return val;
        }

        private void RemoveCollectedOwners()
        {
            _entryCount = 0;
            foreach (var key in new List<int>(_values.Keys))
            {
                LazyValue head = null, tail = null;
                for (var val = _values[key]; val != null; val = val.Next)
                {
                    if (val.OwnerObject.Target == null) continue;
                    if (tail == null) head = val; else tail.Next = val;
                    tail = val;
                    _entryCount++;
                }
                if (tail != null) tail.Next = null;
                if (head == null) _values.Remove(key); else _values[key] = head;
            }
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
