using System.Collections.Generic;
using System.Collections;

namespace Galmeria.Studio.Core
{
    /// <summary>
    /// Класс, хранящий команды
    /// </summary>
    class CommandList : ICommands
    {
        /// <summary>
        /// Commands in insertion order; duplicates are allowed.
        /// </summary>
        private ArrayList _List = new ArrayList();

        public ICommand this[int index]
        {
            // Throws for an index out of range; returns null for an entry that is not an ICommand.
            get { return _List[index] as ICommand; }
        }
        /// <summary>
        /// Возвращает количество команд
        /// </summary>
        public int Count { get { return _List.Count; } }

        public IEnumerator GetEnumerator()
        {
            return _List.GetEnumerator();
        }

        /// <summary>
        /// Удаляет команду
        /// </summary>
        public void Remove(ICommand command)
        {
            // Removes only the first occurrence; an absent command is ignored.
            _List.Remove(command);
        }

        /// <summary>
        /// Добавляет команду
        /// </summary>
        public void Add(ICommand command)
        {
            _List.Add(command);
        }
    }
}
