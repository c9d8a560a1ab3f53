/*
 * Registry of command bars keyed by name. Names must be unique, and a lookup by a null or unknown
 * name returns null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Galmeria.Studio.UI.Bars
{
    /// <summary>
    /// Класс, хранящий список панелей инструментов и меню
    /// </summary>
    class BarList : IBars
    {
        Dictionary<string, ICommandBar> _List = new Dictionary<string,ICommandBar>();

        public ICommandBar this[string name]
        {
            get
            {
                if (name == null) return null;
                if (_List.ContainsKey(name))
                    return _List[name];
                return null;
            }
        }
        /// <summary>
        /// Возвращает количество панелей
        /// </summary>
        public int Count { get { return _List.Count; } }

        public IEnumerator GetEnumerator()
        {
            // Enumerates the dictionary values, so callers receive ICommandBar items rather than
            // key/value pairs.
            return _List.Values.GetEnumerator();
        }

        /// <summary>
        /// Добавляет панель
        /// </summary>
        public void Add(ICommandBar bar)
        {
            // A second bar with the same name is rejected rather than overwriting the first.
            if(_List.ContainsKey(bar.Name))
                throw  new Exception("Bars.Add(). The collection already contains the bar with the same name");

            _List.Add(bar.Name, bar);
        }

        public void Clear()
        {
            _List.Clear();
        }
    }
}
