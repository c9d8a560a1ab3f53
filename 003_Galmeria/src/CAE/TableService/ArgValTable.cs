#region Using Directives

using System.Collections.Generic;

#endregion Using Directives

namespace Galmeria.CAE.TableService
{
    public abstract class ArgValTable<A, V, R> : BaseTable<A, V, R> where R : ArgValRecord<A, V>, new()
    {
        #region Fields

        private bool _isInterpolate=false;
        #endregion

        #region Methods

        /// <summary>
        /// добавляет в таблицу запись (соответствие аргумент-значение),
        /// </summary>
        /// <param name="arg">аргумент</param>
        /// <param name="val">соответствующее аргументу значение</param>
        public void AddArgValue(A arg, V val)
        {
            // The new() constraint on R lets the table build records itself, setting the fields
            // directly.
            R rec = new R();
            rec._argument = arg;
            rec._value = val;
            // Duplicate arguments are not rejected; a second record with the same arg is simply
            // appended.
            RecordList.Add(rec);
        }

        /// <summary>
        /// возвращает значение, соответствующее переданному
        /// аргументу. Перегружен для типов. Если такая запись отсутствует - возвращает null 
        /// </summary>
        /// <param name="a">аргумент</param>
        /// <returns>значение, соответствующее аргументу, если записи нет - null</returns>
        public abstract V GetValue(A a);

        #endregion

        #region Properties

        /// <summary>
        /// список аргументов в таблице
        /// </summary>
        public override List<A> Args
        {
            // Builds a new list on each read, so adding to it never changes the table; order
            // follows RecordList.
            get
            {
                List<A> argList = new List<A>();
                foreach (R record in RecordList)
                {
                    argList.Add(record._argument);
                }
                return argList;
            }
        }
        /// <summary>
        /// список значений в таблице
        /// </summary>
        public override List<V> Values
        {
            // Values are returned in the same order as Args, so index i in both lists belongs to
            // one record.
            get 
            {
                List<V> valueList = new List<V>();
                foreach (R record in RecordList)
                {
                    valueList.Add(record._value);
                }
                return valueList;
            }
        }


        /// <summary>
        /// Only stored here; GetValue in a subclass decides whether it affects lookups.
        /// </summary>
        public bool IsInterpolate
        {
            get
            {
                return _isInterpolate;
            }
            set
            {
                _isInterpolate = value;
            }
        }

        #endregion
    }
}
