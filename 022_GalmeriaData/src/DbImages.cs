/*
 * Describes an image record with a name, description, category and database id, shown in a
 * property grid through its attributes. The picture is read and written through a shared static
 * lazy-load property object. Its size is computed when first asked for and cached until the image
 * is replaced. A category change goes through a cancelable CategoryChanging event, then raises
 * CategoryChanged and a PropertyChanged for "Category".
 */
using System;
using Marsors = System.ComponentModel;
using Media = System.Windows.Media;

using Tree = Galmeria.Studio.Tree;
using Galmeria.Reflection;

namespace Galmeria.Data
{
    [DataType(Text = "Изображения", Initializator = typeof(DbImagesInit))]
    public class DbImages : Tree.ICategoryProvider, Marsors.INotifyPropertyChanged, IDbIdProvider,
        INotSpecExtraEquipment
    {
        /// <summary>
        /// One static instance serves every DbImages object; each GetValue, SetValue and GetSize
        /// call passes the owning object, and this class has no image field of its own.
        /// </summary>
        private static readonly DbImageSourceLazyLoadProperty _lazyLoadImage =
            new DbImageSourceLazyLoadProperty("Image", null);

        public static DbImageSourceLazyLoadProperty LazyLoadImage
        {
            get { return _lazyLoadImage; }
        }

        [DataFieldPrimitive(Text = "Изображение", Category = "2. Изображение", MainImage = true, LazyLoad = true, IsEditableInGroup=false, 
            EditorType = typeof(DbFileImageEditor))]
        [PropertyOrder(2)]
        public Media.ImageSource Image
        {
            get { return LazyLoadImage.GetValue(this); }
            set
            {
                LazyLoadImage.SetValue(this, value);
                // Zero marks the cached size as stale, so the next ImageSize read asks the
                // lazy-load property for the new image's size.
                _imageSize = 0;
            }
        }

        #region Размер

        /// <summary>
        /// Cached size; 0 means not yet computed or reset by the Image setter.
        /// </summary>
        double _imageSize;

        [PropertyOrder(3)]
        [DataFieldPrimitive(Text = "Размер", Category = "1. Общие параметры", ReadOnly = true, IsEditableInGroup = false)]
        public string ImageSize
        {
            get
            {
                // The size is fetched only while the cache is 0 and an image exists, so a null
                // image gives "0кб" and a real size of 0 is fetched again on every read.
                if (_imageSize == 0 && Image != null)
                {
                    _imageSize = LazyLoadImage.GetSize(this);
                }

                // Rounded to two decimals and formatted with the current culture, e.g. 12.3456
                // gives "12.35кб".
                return Math.Round(_imageSize, 2) + "кб";
            }
        }

        #endregion

        #region Имя

        [PropertyOrder(1)]
        [DataFieldPrimitive(Text = "Имя", Main = true, Category = "1. Общие параметры")]
        public string Text { get; set; }

        #endregion

        #region Описание

        [DataFieldPrimitive(Text = "Описание", Category = "1. Общие параметры",
            EditorType = typeof(Wpf.PropertyGrid.Editors.MultilineEditor))]
        [PropertyOrder(2)]
        public string Description { get; set; }

        #endregion

        #region Каталог

        string _category;

        [PropertyOrder(3)]
        [DataFieldPrimitive(Text = "Каталог", Category = "1. Общие параметры", TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        public string Category
        {
            get { return _category; }
            set
            {
                // If any CategoryChanging handler cancels, the value is dropped and no change
                // events fire; there is no equality check, so assigning the same value still
                // raises both events.
                if (InvokeCategoryChanging())
                {
                    _category = value;
                    InvokeCategoryChanged();
                }
            }
        }

        #region CategoryChanging

        public event Marsors.CancelEventHandler CategoryChanging;

        /// <summary>
        /// Returns true when there are no handlers or when the shared args end with Cancel false
        /// after every handler has run.
        /// </summary>
        public bool InvokeCategoryChanging()
        {
            Marsors.CancelEventArgs e = new Marsors.CancelEventArgs();

            if (CategoryChanging != null)
            {
                CategoryChanging(this, e);
            }

            return !e.Cancel;
        }

        #endregion

        #region CategoryChanged

        public event EventHandler CategoryChanged;

        public void InvokeCategoryChanged()
        {
            if (CategoryChanged != null)
            {
                CategoryChanged(this, EventArgs.Empty);
            }

            // Raised after CategoryChanged, so category listeners run before generic
            // property-change listeners.
            InvokePropertyChanged("Category");
        }

        #endregion

        #endregion

        #region DbId

        public int DbId { get; set; }

        #endregion

        #region PropertyChanged

        public event Marsors.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Within this class only Category changes call this; setting Image, Text or Description
        /// raises no notification.
        /// </summary>
        public void InvokePropertyChanged(string propName)
        {
            Marsors.PropertyChangedEventArgs e = new Marsors.PropertyChangedEventArgs(propName);

            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        #endregion

        public override string ToString()
        {
            return Text;
        }
    }
}
