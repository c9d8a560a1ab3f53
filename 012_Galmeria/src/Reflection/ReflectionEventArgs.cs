/*
 * Carries one reflected member of type T and the attribute found on it to reflection event
 * handlers.
 */
namespace Galmeria.Reflection
{
    using System;
    using Galmeria.Studio.Tree;

    public class ReflectionEventArgs<T> : EventArgs
    {
        private IItem _item;
        private T _reflectionInfo;
        private Attribute _attribute;

        /// <summary>
        /// Item is not set here and stays null until a caller assigns it.
        /// </summary>
        public ReflectionEventArgs(T reflectionInfo, Attribute Attribute)
        {
            this._reflectionInfo = reflectionInfo;
            this._attribute = Attribute;
        }

        public IItem Item
        {
            get
            {
                return this._item;
            }
            set
            {
                this._item = value;
            }
        }

        public T ReflectionInfo
        {
            get
            {
                return this._reflectionInfo;
            }
            set
            {
                this._reflectionInfo = value;
            }
        }

        public Attribute Attribute
        {
            get
            {
                return this._attribute;
            }
            set
            {
                this._attribute = value;
            }
        }
    }
}
