using System;
using System.ComponentModel;

namespace Galmeria.Studio.Tree {
    
	/// <summary>
    /// Интерфейс, определяющий поведение объекта с категорией
	/// </summary>
	public interface ICategoryProvider : INotifyPropertyChanged {
		
        /// <summary>
		/// Имя категории объекта, по которому определяется принадлежность объекта к данной категории
		/// </summary>
		string Category { get; set; }

        /// <summary>
        /// Raised when Category changes, so containers can regroup the item.
        /// </summary>
        event EventHandler CategoryChanged;
	}
}
