namespace Galmeria.Studio.Tree {
    /// <summary>
    /// Интерфейс объекта, предоставляющего полезный object
    /// 
    /// </summary>
    public interface IObjectProvider<T> {
        /// <summary>
        /// The wrapped object.
        /// </summary>
        T Object { get; set; }
    }
}
