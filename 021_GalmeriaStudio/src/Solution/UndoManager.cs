/*
 * Hands out one UndoContext per object, created on the first request and reused after that. Each
 * context gets the stack size fixed at construction. CurrentContext is a separate slot set by
 * callers; GetContext never changes it.
 */
namespace Galmeria.Studio.Solution
{
    public class UndoManager
    {
        private int _StackMaxSize;
        private System.Collections.Hashtable _ObjToUndoContext;
        //目前的物件
        private UndoContext _Current;

        public UndoManager(int stack_size)
        {
            _StackMaxSize = stack_size;
            _ObjToUndoContext = new System.Collections.Hashtable();
        }

        public UndoContext GetContext(object obj)
        {
            // Keys match by Hashtable rules, meaning Equals and GetHashCode. A null obj makes
            // ContainsKey throw ArgumentNullException, and no entry is ever removed here.
            if (!_ObjToUndoContext.ContainsKey(obj))
            {
                _ObjToUndoContext.Add(obj,new UndoContext(_StackMaxSize));
            }

            return _ObjToUndoContext[obj] as UndoContext;
        }

        //设置当前上下文
        public UndoContext CurrentContext
        {
            get { return _Current; }
            set { _Current = value; }
        }
    }

}
