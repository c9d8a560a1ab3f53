/*
 * Holds the state a WPF kit structure view binds to: an image, display and editing flags, and
 * three observable collections of context menu command items. Each settable property raises
 * PropertyChanged through OnPropertyChanged so bound controls refresh. The constructor fills the
 * move collection with up and down arrow items whose click handlers forward to the UpButtonClick
 * and DownButtonClick delegates set by the owner.
 */
using System.ComponentModel;
using System.Windows.Media;
using System.Collections.ObjectModel;

using Galmeria.Studio;
using Galmeria.Studio.Tree;

namespace Galmeria.Data.Forms.WPF
{
    internal class KitStructViewerModel : INotifyPropertyChanged
    {
        public KitStructViewerModel()
        {
            ToolStripItems = new ObservableCollection<ContextMenuCommandItem>();
            PermanentToolStripItems = new ObservableCollection<ContextMenuCommandItem>();
            // Each lambda reads its delegate property at click time, not at construction, so the
            // owner can assign UpButtonClick and DownButtonClick after creating the model and the
            // items use whatever value is current.
            MoveToolStripItems = new ObservableCollection<ContextMenuCommandItem>
                                     {
                                         new ContextMenuCommandItem
                                             {
                                                 Image = Images.ArrowUp,
                                                 ClickDelegate = (e) => UpButtonClick(e)
                                             },
                                         new ContextMenuCommandItem
                                             {
                                                 Image = Images.ArrowDown,
                                                 ClickDelegate = (e) => DownButtonClick(e)
                                             }
                                     };
        }

        public MenuItemClickDelegate DownButtonClick { get; set; }
        public MenuItemClickDelegate UpButtonClick { get; set; }

        #region Properties

        public ImageSource Image
        {
            get { return _image; }
            // The string passed must match the property name exactly, or bindings listening for
            // that property will not refresh.
            set { _image = value; OnPropertyChanged("Image"); }
        }

        public bool ShowPicture
        {
            get { return _showPicture; }
            set { _showPicture = value; OnPropertyChanged("ShowPicture"); }
        }

        /// <summary>
        /// These collection instances are fixed once the constructor runs; callers add or remove
        /// items, and the observable collection reports those edits to the bound view.
        /// </summary>
        public ObservableCollection<ContextMenuCommandItem> ToolStripItems { get; private set; }
        public ObservableCollection<ContextMenuCommandItem> PermanentToolStripItems { get; private set; }

        public ObservableCollection<ContextMenuCommandItem> MoveToolStripItems { get; private set; }

        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                _isReadOnly = value;
                OnPropertyChanged("IsReadOnly");
            }
        }

        public bool CanMoveKits
        {
            get
            {
                return _canMoveKits;
            }
            set
            {
                _canMoveKits = value;
                OnPropertyChanged("CanMoveKits");
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string property)
        {
            // The event is null while no handler is attached, so raising is skipped in that case.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        #endregion

        private ImageSource _image;
        private bool _showPicture;
        private bool _isReadOnly;
        private bool _canMoveKits;
    }
}
