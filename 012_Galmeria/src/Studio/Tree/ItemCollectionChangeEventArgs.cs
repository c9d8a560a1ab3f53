namespace Galmeria.Studio.Tree
{
    using System;


    ///<summary>
    /// Аргументы события, для изменения содержимого монитора
    ///</summary>
    public class ItemCollectionChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Index is -1 when the constructor was not given a position.
        /// </summary>
        private int _index;
        private IItem _element;
        private ItemCollectionChangeAction _action;
        /// <summary>
        /// Конструктор аргументов события, для изменения содержимого монитора.
        /// </summary>
        public ItemCollectionChangeEventArgs(IItem element, int index, ItemCollectionChangeAction action)
        {
            _element = element;
            _index = index;
            _action = action;
        }
        ///<summary>
        /// Конструктор аргументов события, для изменения содержимого монитора
        ///</summary>
        public ItemCollectionChangeEventArgs(IItem element, ItemCollectionChangeAction action)
        {
            _element = element;
            _action = action;
            // -1 marks "no position" for changes that concern an element but not an index.
            _index = -1;
        }
        /// <summary>
        /// Конструктор аргументов события, для изменения содержимого монитора
        /// </summary>
        public ItemCollectionChangeEventArgs(ItemCollectionChangeAction action)
        {
            // Neither element nor index is set; this form suits actions on the whole collection,
            // where Element stays null.
            _action = action;
            _index = -1;
        }
        ///<summary>
        /// Индекс элемента
        ///</summary>
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        ///<summary>
        /// Свойство интерфейса IItem: elements.
        ///</summary>
        public IItem Element
        {
            get { return _element; }
            set { _element = value; }
        }

        ///<summary>
        /// Свойство перечисления ItemCollectionChangeAction.
        ///</summary>
        public ItemCollectionChangeAction Action
        {
            get { return _action; }
            set { _action = value; }
        }
    }
}
