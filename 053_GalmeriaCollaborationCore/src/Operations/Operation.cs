using Galmeria.Collaboration.Core.Result;
using Galmeria.Collaboration.Core.State;

namespace Galmeria.Collaboration.Core.Operations
{
    /// <summary>
    ///  Представляет базовый класс, определяющий операцию, которую необходимо выполнить, 
    /// чтобы прийти к состоянию модели равному состоянию модели на клиенте
    /// </summary>
    public abstract class Operation
    {
        //Для возможности реализовывать только внутренними классами(в своей сборке)
        internal protected Operation()
        {
        }
        /// <summary>
        /// Applies the operation to the state, adding revert steps to the builder and returning the
        /// forward and undo events.
        /// </summary>
        internal abstract OperationResult Apply(IRepositoryStateInternal repositoryState,
            OperationResultBuilder resultBuilder);
        /// <summary>
        /// Операции составляют множество отношенией на множестве всех операции.
        /// IsOverlaps описывает одно из таких отношений.
        /// Если операции пересекаются, то они будут разрешаться(см. также Merge algoryth)
        /// Пример: операции добавления элементов в коллекцию(свойство) одного элемента неперсекаются,
        /// тогда как операция задания элемента коллекции конфликтует со всеми операциями на этом свойстве
        ///
        /// Важно: функция должна задавать отношение эквивалентности,
        /// множество сравниваемых операций должно быть конечным
        /// так как переопределяет реализацию по умолчанию для IEquatable interface
        /// </summary>
        public abstract bool IsOverlaps(Operation other);
        /// <summary>
        /// Side-effect free function
        /// </summary>
        public abstract int GetOverlapHashCode();
    }
}
