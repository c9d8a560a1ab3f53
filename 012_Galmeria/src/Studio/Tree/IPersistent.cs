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
        /// True once Open has read the item from its file, or Create() has made a new one.
        /// </summary>
        bool IsOpened { get; }

        /// <summary>
        /// Binds the item to its existing file (a project's document, an added file); it is read when opened.
        /// </summary>
        /// <param name="path">Path to the file</param>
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
