using System;

namespace Galmeria.Studio.Tree {

    /// <summary>
    /// Интерфейс персистенции
    /// </summary>
    public interface IPersistent: ICheckable {
        
        /// <summary>
        /// Accessor for file to use for TreeItem file load.
        /// Set value before calling Create() method
        /// </summary>
        string Path { get; }

        /// <summary>
        /// Does element data need to be saved?
        /// </summary>
        bool IsDirty { set; get; } // state of changes that needs to be saved to file

        /// <summary>
        /// True once Open or Create has bound the item to a file.
        /// </summary>
        bool IsOpened { get; }

        /// <summary>
        /// Create the backing file
        /// </summary>
        /// <param name="path">Path to the file to create</param>
        void Create(string path);
        /// <summary>
        /// Writes the item to its current Path.
        /// </summary>
        void Save();
        void SaveAs(string path); // save to specified location

        void Open(string path);
        void Close();
        void Remove(); // revome the backing file and free up space for this element
        /// <summary>
        /// Raised when Create, Open or SaveAs changes Path.
        /// </summary>
        event EventHandler PathChanged;

        /// <summary>
        /// For Dirty check
        /// </summary>
        void SetDirty(); // set the dirty flag for saving
    }
}
