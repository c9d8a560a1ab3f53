/*
 * Shows a folder on disk as a tree, with a toolbar and keyboard shortcuts to open, create and
 * delete files and folders. InitialDirectory scans the folder recursively at once, and Init then
 * puts a "not defined" item and that folder at the root. Each DirectoryItem watches only its own
 * folder, and on the UI thread it adds, renames or drops child nodes when the disk changes.
 * Creating a folder or a file does not touch the tree; the new node arrives through that watcher.
 * Each selection change sets which toolbar buttons are enabled and raises SelectedFileChanged.
 * Opening and creating files go through the FileOpener and FileCreator delegates the host
 * supplies.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using GalvaRio;

namespace Galmeria.Studio.Forms {
    public partial class FileBrowser : UserControl {
        /// <summary>
        /// Gets the path of the folder to create the file in. The string it returns is not used
        /// anywhere in this class.
        /// </summary>
        public delegate string FileCreateDelegate(string directory);
        /// <summary>
        /// Gets the full path of the file to open, taken from FileItem.Path.
        /// </summary>
        public delegate void FileOpenDelegate(string path);
        private string _fileFilter;
        private DirectoryItem _initialDirectory;
        private FileOpenDelegate _fileOpener;
        private FileCreateDelegate _fileCreator;
        /// <summary>
        /// Holds the path asked for through SelectedFile until a tree exists to search. Init
        /// applies it again once the roots are added.
        /// </summary>
        private string _selectedFile = "";

        /// <summary>
        /// The tooltips are set after InitializeComponent, so they replace any tooltip the designer
        /// set.
        /// </summary>
        public FileBrowser() {
            InitializeComponent();

            _addFileButton.ToolTipText = "Создать файл";
            _openFileButton.ToolTipText = "Открыть файл";
            _AddFolderButton.ToolTipText = "Создать папку";
            _removeButton.ToolTipText = "Удалить";

            _treeControl.SelectedItemChanged += _treeControl_SelectedItemChanged;
            _addFileButton.Click += _addFileButton_Click;
            _AddFolderButton.Click += _AddFolderButton_Click;
            _openFileButton.Click += _openFileButton_Click;
            _removeButton.Click += _removeButton_Click;
            _treeControl.DblClick += TreeControlDoubleClick;
            _treeControl.TreeKeyDown += TreeControlTreeKeyDown;
        }

        /// <summary>
        /// The Delete key follows the same rules as IsEnableRemoveButton: it does nothing for the
        /// "not defined" item or the root folder.
        /// </summary>
        private void TreeControlTreeKeyDown(object sender, KeyEventArgs e) {
            switch (e.KeyCode) {
                case Keys.Delete:
                    if (_treeControl.SelectedItem != null && !(_treeControl.SelectedItem is NaFileItem)) {
                        if (_treeControl.SelectedItem == _initialDirectory)
                            return;
                        RemoveItem(_treeControl.SelectedItem as FileSystemObject);
                    }

                    break;
            }
        }

        /// <summary>
        /// Only file nodes react to a double-click, and only when a FileOpener is set; folders are
        /// left to the tree's own handling.
        /// </summary>
        private void TreeControlDoubleClick(object sender, EventArgs e) {
            var fileItem = _treeControl.SelectedItem as FileItem;
            if (fileItem != null && _fileOpener != null)
                fileItem.Open(_fileOpener);
        }

        private void TreeControlShowContextMenu(object sender, ShowContextMenuEventArgs e) {
            if (e.Context == null || e.Context is NaFileItem)
                return;

            e.ContextMenu.Clear();

            var fileItem = e.Context as FileItem;
            if (fileItem != null && _fileOpener != null) {
                var openFileCommand = new ContextMenuCommandItem("Открыть") {
                    Image = Images.OpenFile,
                    ClickDelegate = eventArgs => OpenFile(fileItem)
                };

                e.ContextMenu.Add(openFileCommand);
            }

            var directoryItem = e.Context as DirectoryItem;
            if (directoryItem != null) {
                if (_fileCreator != null) {
                    var createFileCommand = new ContextMenuCommandItem("Создать файл...") {
                        Image = Images.NewFile,
                        ClickDelegate = eventArgs => CreateFile(directoryItem)
                    };

                    e.ContextMenu.Add(createFileCommand);
                }

                e.ContextMenu.Add(new ContextMenuCommandItem("Создать папку...") {
                    Image = Images.NewFolder,
                    ClickDelegate = eventArgs => CreateFolder(directoryItem)
                });
            }


            if (e.Context != _initialDirectory) {
                e.ContextMenu.Add(new ContextMenuCommandItem("Удалить") {
                    Image = Images.Delete,
                    ClickDelegate = eventArgs =>
                        RemoveItem(e.Context as FileSystemObject)
                });
            }
        }

        /// <summary>
        /// Needs InitialDirectory to be set first, because the root folder is added exactly as it
        /// stands. The selection is applied last: OnSetSelectedFile does nothing while RootList is
        /// empty.
        /// </summary>
        public void Init() {
            _treeControl.ClearTree();
            _treeControl.AddRoot(_naFileItem);
            _treeControl.AddRoot(_initialDirectory);
            // Hides files whose extension does not match FileFilter; folders and the "not defined"
            // item always stay visible.
            _treeControl.VisibilityFilter = Filter;
            _treeControl.ExpandAll();

            OnSetSelectedFile();
        }

        void _removeButton_Click(object sender, EventArgs e) {
            RemoveItem(_treeControl.SelectedItem as FileSystemObject);
        }

        /// <summary>
        /// A null item, which is what a non-file-system selection gives, is ignored. Whether a node
        /// leaves the tree depends on the item's own Remove override.
        /// </summary>
        private void RemoveItem(FileSystemObject fileSystemObj) {
            if (fileSystemObj != null)
                fileSystemObj.Remove();
        }

        private void _openFileButton_Click(object sender, EventArgs e) {
            OpenFile(_treeControl.SelectedItem as FileItem);
        }

        private void OpenFile(FileItem fileItem) {
            if (_fileOpener != null && fileItem != null) {
                fileItem.Open(_fileOpener);
            }
        }

        void _AddFolderButton_Click(object sender, EventArgs e) {
            CreateFolder(_treeControl.SelectedItem as DirectoryItem);
        }

        private void CreateFolder(DirectoryItem dirItem) {
            if (dirItem != null) {
                dirItem.CreateSubDirectory();
            }
        }

        void _addFileButton_Click(object sender, EventArgs e) {
            CreateFile(_treeControl.SelectedItem as DirectoryItem);
        }

        private void CreateFile(DirectoryItem dirItem) {
            if (_fileCreator != null && dirItem != null) {
                dirItem.CreateFile(_fileCreator);
            }
        }

        /// <summary>
        /// The button states are worked out again on every selection change, so a FileOpener or
        /// FileCreator set later only shows after the next selection.
        /// </summary>
        private void _treeControl_SelectedItemChanged(object sender, EventArgs e) {
            _AddFolderButton.Enabled = IsEnableAddFolderButton();
            _removeButton.Enabled = IsEnableRemoveButton();
            _addFileButton.Enabled = IsEnableAddFileButton();
            _openFileButton.Enabled = IsEnableOpenFileButton();
            // This event is raised for every selection, including folders and the "not defined"
            // item. In those cases SelectedFile returns an empty string.
            OnSelectedItemChanged();
        }

        public bool IsSelectedNaFile {
            get { return _treeControl.SelectedItem is NaFileItem; }
        }

        /// <summary>
        /// Reads back the selected file node, not the stored request, so after a set it is empty if
        /// no file with that exact path was found.
        /// </summary>
        public string SelectedFile {
            get { var fileItem = _treeControl.SelectedItem as FileItem;
                if (fileItem != null)
                    return fileItem.Path;
                else 
                    return "";
            }
            // If Init has not run yet, the value is only stored and gets applied when Init calls
            // OnSetSelectedFile.
            set { _selectedFile = value; OnSetSelectedFile(); }
        }

        /// <summary>
        /// Searches each folder root and assigns the result straight to the selection. A path that
        /// is not found selects null, which clears any earlier selection.
        /// </summary>
        private void OnSetSelectedFile() {
            if (_treeControl.RootList.Count > 0 && !String.IsNullOrEmpty(_selectedFile)) {
                foreach (Item item in _treeControl.RootList) {
                    if (item is DirectoryItem)
                        _treeControl.SelectedItem = FindFileItem(item as DirectoryItem, _selectedFile);
                }
            }
        }

        /// <summary>
        /// Depth-first search: the files directly inside a folder are checked before its subfolders
        /// are searched. Paths are compared with ==, so case and separators must match exactly.
        /// </summary>
        private FileItem FindFileItem(DirectoryItem directory, string path) {
            foreach (FileItem item in directory.Files) {
                if (item.Path == path)
                    return item;
            }

            foreach (DirectoryItem item in directory.Directories) {
                var targetItem = FindFileItem(item, path);
                if (targetItem != null)
                    return targetItem;
            }

            return null;
        }

        private bool IsEnableAddFolderButton() {
            if (_treeControl.SelectedItem is DirectoryItem)
                return true;
            return false;
        }

        /// <summary>
        /// With nothing selected this still returns true. Pressing the button is then harmless,
        /// because RemoveItem ignores null.
        /// </summary>
        private bool IsEnableRemoveButton() {
            if (_treeControl.SelectedItem is NaFileItem)
                return false;
            if (_treeControl.SelectedItem == _initialDirectory)
                return false;
            return true;
        }

        private bool IsEnableAddFileButton() {
            if (_treeControl.SelectedItem is DirectoryItem && _fileCreator != null)
                return true;
            return false;
        }

        private bool IsEnableOpenFileButton() {
            if (_treeControl.SelectedItem is FileItem && _fileOpener != null)
                return true;
            return false;
        }

        /// <summary>
        /// With FileFilter "*.txt", the file a.txt gives the extension ".txt", and "*.txt" ends
        /// with ".txt", so the file is shown. A filter ending in ".*", or an empty filter, shows
        /// everything. A file with no extension gives "", and every string ends with "", so such a
        /// file is shown too.
        /// </summary>
        private bool Filter(IItem item) {
            var fileItem = item as FileItem;
            if (fileItem != null && !String.IsNullOrEmpty(FileFilter) && !FileFilter.EndsWith(".*")) {
                string itemExtension = Path.GetExtension(fileItem.Name);
                if (FileFilter.EndsWith(itemExtension))
                    return true;
                else
                    return false;
            }

            return true;
        }

        public string FileFilter {
            get { return _fileFilter; }
            set { _fileFilter = value; }
        }

        /// <summary>
        /// Setting this builds the whole tree at once by scanning the folder recursively. A null or
        /// empty value is ignored and keeps the previous root.
        /// </summary>
        public string InitialDirectory {
            set {
                if (!String.IsNullOrEmpty(value)) {
                    _initialDirectory = new DirectoryItem(value);
                    // The root has no parent folder, so its Path comes from the stored path.
                    // Without this call Path would be null.
                    _initialDirectory.SetPath(value);
                }
            }
        }

        public FileOpenDelegate FileOpener {
            get { return _fileOpener; }
            set { _fileOpener = value; }
        }

        public FileCreateDelegate FileCreator {
            get { return _fileCreator; }
            set { _fileCreator = value; }
        }

        NaFileItem _naFileItem = new NaFileItem();

        /// <summary>
        /// A placeholder root that lets the user pick "no file". It is never removed, and
        /// IsSelectedNaFile reports whether it is selected.
        /// </summary>
        class NaFileItem : Item {
            public NaFileItem() {
                Name = "NA";
                Text = "Не определен";
                Image = Images.Unknown;
            }
        }

        /// <summary>
        /// No path is stored here. Once the item is added under a DirectoryItem, its Path is the
        /// parent's path joined with its name.
        /// </summary>
        class FileItem : FileSystemObject, IFileItem {
            public FileItem(string path) {
                Image = Images.Krug;

                if (!String.IsNullOrEmpty(path)) {
                    this.Text = this.Name = System.IO.Path.GetFileName(path);
                }
            }

            public void Open(FileOpenDelegate fileOpener) {
                if (fileOpener != null)
                    fileOpener(Path);
            }

            /// <summary>
            /// The confirmation appears only while the file exists on disk. If the user answers No,
            /// or the file is already gone, the base Remove returns false and the node stays in the
            /// tree.
            /// </summary>
            public override bool Remove() {
                bool removeResult = false;
                var message = String.Format("Вы уверены что хотите удалить \"{0}\" ?", Name);
                if (File.Exists(this.Path) && GalvaRio.Utils.MessageBox.Show(message, "Удаление", BvMessageBoxButton.YesNo, BvMessageBoxImage.Warning) == BvDialogResult.Yes) {
                    File.Delete(this.Path);
                    ParentDir.Files.Remove(this);
                    removeResult = true;
                }

                if (!removeResult)
                    removeResult = base.Remove();

                return removeResult;
            }
        }

        /// <summary>
        /// One node per folder. Each one owns a FileSystemWatcher that is not recursive, so every
        /// level of the tree keeps its own children in step with the disk.
        /// </summary>
        class DirectoryItem : FileSystemObject, IDirectoryItem {
            ItemSubCollection<FileSystemObject, IFileItem> _fileItems;
            ItemSubCollection<FileSystemObject, IDirectoryItem> _directoryItems;

            protected override IItemCollection<IItem> CreateItemCollection() {
                return new FileAndDirectoryCollection(this);
            }

            /// <summary>
            /// Subfolders are added before files, and each subfolder builds its own subtree and
            /// watcher, so the whole scan runs inside this constructor.
            /// </summary>
            public DirectoryItem(string directory) {
                _fileSystemWatcher = new FileSystemWatcher();
                _fileItems = new ItemSubCollection<FileSystemObject, IFileItem>(FileSystemObjects);
                _directoryItems = new ItemSubCollection<FileSystemObject, IDirectoryItem>(FileSystemObjects);
                Image = Images.Folder;
                ExpandedImage = Images.FolderOpen;

                if (!String.IsNullOrEmpty(directory)) {
                    // The Name setter tries to re-point the watcher here, but Path is still null
                    // because there is no parent and no stored path yet. The empty check in
                    // FileSystemWatcherSetPath skips it, and the watcher path is set directly
                    // below instead.
                    this.Text = this.Name = System.IO.Path.GetFileName(directory); 
                    var files = Directory.GetFiles(directory);
                    var dirs = Directory.GetDirectories(directory);

                    foreach (var dir in dirs) {
                        var childDir = new DirectoryItem(dir);
                        FileSystemObjects.Add(childDir);
                    }

                    foreach (var file in files) {
                        var childFile = new FileItem(file);
                        FileSystemObjects.Add(childFile);
                    }

                    _fileSystemWatcher.IncludeSubdirectories = false;
                    _fileSystemWatcher.Path = directory;
                    // FileSystemWatcher raises its events on thread-pool threads. Each event is
                    // therefore posted back to the captured context before it touches the tree.
                    _fileSystemWatcher.Created += (s, e) => RunOnUiThread(() => _fileSystemWatcher_Created(s, e));
                    _fileSystemWatcher.Deleted += (s, e) => RunOnUiThread(() => _fileSystemWatcher_Deleted(s, e));
                    _fileSystemWatcher.Renamed += (s, e) => RunOnUiThread(() => _fileSystemWatcher_Renamed(s, e));
                    _fileSystemWatcher.EnableRaisingEvents = true;
                }
            }

            /// <summary>
            /// With a watcher that is not recursive, e.Name is just the new file or folder name.
            /// Setting Name on a DirectoryItem also moves that child's watcher, and every
            /// descendant's Path follows because paths are built from parent paths.
            /// </summary>
            private void _fileSystemWatcher_Renamed(object sender, RenamedEventArgs e) {
                foreach (var fileSystemObj in FileSystemObjects) {
                    if (fileSystemObj.Path == e.OldFullPath) {
                        fileSystemObj.Name = fileSystemObj.Text = e.Name;
                        return;
                    }
                }
            }

            /// <summary>
            /// A folder deleted through DirectoryItem.Remove leaves the tree here, in its parent's
            /// handler. Only the first child whose computed path matches is handled.
            /// </summary>
            private void _fileSystemWatcher_Deleted(object sender, FileSystemEventArgs e) {
                foreach (var fileSystemObj in FileSystemObjects) {
                    if (fileSystemObj.Path == e.FullPath) {
                        fileSystemObj.ParentDir.Directories.Remove(fileSystemObj);
                        return;
                    }
                }
            }

            /// <summary>
            /// The disk is checked again when the handler runs. An entry that has vanished by then
            /// is not added, and a new folder is scanned recursively with its own watcher.
            /// </summary>
            private void _fileSystemWatcher_Created(object sender, FileSystemEventArgs e) {
                if (Directory.Exists(e.FullPath)) {
                    var childDir = new DirectoryItem(e.FullPath);
                    FileSystemObjects.Add(childDir);
                }

                if(File.Exists(e.FullPath)) {
                    var childFile = new FileItem(e.FullPath);
                    FileSystemObjects.Add(childFile);
                }
            }

            /// <summary>
            /// The tree is not changed here; a file the delegate creates in this folder appears
            /// through the watcher's Created event.
            /// </summary>
            public void CreateFile(FileCreateDelegate fileCreator) {
                var currDir = this;
                if (fileCreator != null && currDir != null) {
                    fileCreator(currDir.Path);                   
                }
            }

            /// <summary>
            /// Tries the base name first, then the base name with (1), (2) and so on. If the base
            /// name and (1) both exist, i=2 is the first free name and that folder is created. The
            /// node appears through the watcher.
            /// </summary>
            public void CreateSubDirectory() {
                bool directoryIsCreated = false;
                var subdirName = "Новая папка ({0})";
                for (int i = 0; !directoryIsCreated; i++) {
                    var directoryName = (i == 0) ? "Новая папка" : String.Format(subdirName, i);
                    if (!Directory.Exists(System.IO.Path.Combine(Path, directoryName))) {
                        var newDirPath = System.IO.Path.Combine(Path, directoryName);                        
                        Directory.CreateDirectory(newDirPath);
                        directoryIsCreated = true;
                    }
                }                
            }

            /// <summary>
            /// The folder is deleted recursively but the node is not removed here; the parent's
            /// watcher Deleted handler does that. Answering No falls back to the base Remove, which
            /// returns false.
            /// </summary>
            public override bool Remove() {
                bool removeResult = false;
                var message = String.Format("Вы уверены что хотите удалить \"{0}\" вместе со всем ее содержимым?", Name);
                if (Directory.Exists(Path) && GalvaRio.Utils.MessageBox.Show(message, "Удаление", BvMessageBoxButton.YesNo, BvMessageBoxImage.Warning) == BvDialogResult.Yes) {
                    Directory.Delete(Path, true);
                   removeResult = true;
                }

                 if (!removeResult)
                    removeResult = base.Remove();

                 return removeResult;
            }

            /// <summary>
            /// The new name stays in the same parent folder. If a folder with that name already
            /// exists, nothing moves and false is returned. Otherwise base.Rename sets Name, which
            /// re-points this folder's watcher.
            /// </summary>
            public override bool Rename(string newName) {
                string newPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Path), newName);
                if (!Directory.Exists(newPath)) {
                    Directory.Move(Path, newPath);
                    return base.Rename(newName);
                }

                return false;
            }

            public override string Name {
                set {
                    base.Name = value;
                    FileSystemWatcherSetPath();
                }
            }

            public override void SetPath(string path) {
                base.SetPath(path);
                FileSystemWatcherSetPath();
            }

            /// <summary>
            /// Raising is switched off while Path changes and switched back on afterwards. An empty
            /// Path, as when the folder has no parent and no stored path, leaves the watcher alone.
            /// </summary>
            private void FileSystemWatcherSetPath() {
                if (!String.IsNullOrEmpty(Path)) {
                    _fileSystemWatcher.EnableRaisingEvents = false;
                    _fileSystemWatcher.Path = this.Path;
                    _fileSystemWatcher.EnableRaisingEvents = true;
                }
            }

            /// <summary>
            /// Relies on CreateItemCollection, so Children is always a FileAndDirectoryCollection.
            /// </summary>
            public FileAndDirectoryCollection FileSystemObjects {
                get { return Children as FileAndDirectoryCollection; }
            }

            public ItemSubCollection<FileSystemObject, IFileItem> Files {
                get { return _fileItems; }
            }

            public ItemSubCollection<FileSystemObject, IDirectoryItem> Directories {
                get { return _directoryItems; }
            }

            private FileSystemWatcher _fileSystemWatcher;

            // Captured on the thread that builds the tree, so watcher events can be handled there.
            private readonly System.Threading.SynchronizationContext _syncContext = System.Threading.SynchronizationContext.Current;

            /// <summary>
            /// Post queues the action and returns at once. With no context, as on a thread with no
            /// message loop, the action runs on the watcher's own thread.
            /// </summary>
            private void RunOnUiThread(Action action) {
                if (_syncContext != null)
                    _syncContext.Post(state => action(), null);
                else
                    action();
            }
        }

        class FileSystemObject : ItemComposite, IFileSystemObject {
            public string ParentPath {
                get { return System.IO.Path.GetDirectoryName(Path); }
            }
            
            public DirectoryItem ParentDir {
                get { return Parent as DirectoryItem; }
            }

            public virtual void SetPath(string path) {
                _path = path;
            }

            /// <summary>
            /// A root returns the path given to SetPath. Any other node joins its parent's Path
            /// with its own Name, so renaming a folder changes the paths of its whole subtree
            /// without visiting it.
            /// </summary>
            public virtual string Path {
                get { return (ParentDir == null) ? _path : System.IO.Path.Combine(ParentDir.Path, Name); }
            }

            /// <summary>
            /// The default removes nothing and returns false. FileItem and DirectoryItem fall back
            /// to it when nothing was deleted.
            /// </summary>
            public virtual bool Remove() {
                return false;
            }

            /// <summary>
            /// Only changes the node's label and name; DirectoryItem.Rename moves the folder on
            /// disk before calling this.
            /// </summary>
            public virtual bool Rename(string newName) {
                this.Text = this.Name = newName;
                return true;
            }

            private string _path;
        }

        class FileAndDirectoryCollection : ItemCollectionAdapter<FileSystemObject, IFileSystemObject>, IFileAndDirectoryCollection {
            public FileAndDirectoryCollection(ItemComposite itemComposite)
                : base(itemComposite) {
            }
        }
        /// <summary>
        /// Raised on every tree selection change, not only when a file is selected.
        /// </summary>
        public event EventHandler<EventArgs> SelectedFileChanged;

        protected virtual void OnSelectedItemChanged() {
            if (SelectedFileChanged != null)
                SelectedFileChanged(this, EventArgs.Empty);
        }
    }
}
