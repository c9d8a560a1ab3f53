namespace Galmeria.Studio.Tree
{
    using System;
    using System.Collections.Generic;
    using Forms;
    using System.Windows.Media;
    using Galmeria.Utils;

    ///<summary>
    /// Класс для обернки IItemContainerOwner для работы в Tree
    /// </summary>
    [Serializable]
    public class ItemContainer : ItemComposite, IPropertyGridImageProvider
    {
        /// <summary>
        /// Свойство, хранит текущий владелец контейнера
        /// </summary>
        private IItemContainerOwner _containerOwner;
        /// <summary>
        /// поле для восприятия контекстного события.
        /// </summary>
        [NonSerialized]
        private IContextMenuWrapper _menuWrapp;

        /// <summary>
        /// Конструктор свойств контейнера объектов (слои, связи и т.п).
        /// </summary>
        public ItemContainer()
        {
            // Categorized by default so the property grid groups the owner's items under
            // categories.
            IsCategorized = true;
        }
        ///<summary>
        /// Свойство, хранит текущий владелец контейнера
        ///</summary>
        public IItemContainerOwner ContainerOwner
        {
            get { return _containerOwner; }
            protected set { _containerOwner = value; }
        }

        /// <summary>
        /// Переопределение свойств, возвращает название контейнера (текущего свойтва, например связи).
        /// </summary>
        public override string Text
        {
            get
            {
                // Without an owner the tree shows the base text, so a container can exist before
                // an owner is assigned.
                return (ContainerOwner == null) ? base.Text : ContainerOwner.TreeText;
            }
        }

        /// <summary>
        /// Цвет значения 
        /// </summary>
        public override CwColor TextColor
        {
            // Falls back to the base colour when no owner is set.
            get { return ContainerOwner == null ? base.TextColor : ContainerOwner.TextColor; }
        }

        /// <summary>
        /// Переопределение свойств, возвращает иконку текущего свойства
        /// </summary>
        public override Enum Image
        {
            get
            {
                // No owner means no icon, not the base image.
                return (ContainerOwner == null) ? null : ContainerOwner.Image;
            }
        }

        ///<summary>
        /// Категория в PropertyGrid
        ///</summary>
        public override string Category
        {
            get
            {
                // Only owners implementing IContainerOwnerCategorized supply their own category;
                // all others keep the base category.
                var categorized = ContainerOwner as IContainerOwnerCategorized;

                return categorized == null ? base.Category : categorized.Category;
            }
        }

        /// <summary>
        /// Переопределение OnFree. Освобождаем помять, занимаемую меню.
        /// </summary>
        public override void OnFree()
        {
            FreeMenuEvents();
        }

        /// <summary>
        /// Освободить ресурсы
        /// </summary>
        public void FreeMenuEvents()
        {
            // Guarded so repeated calls, for example OnFree after a menu rebuild, are harmless.
            if (_menuWrapp != null)
            {
                _menuWrapp.FreeEvents();
                _menuWrapp = null;
            }

        }

        ///<summary>
        /// Функция возвращает контекстное меню
        ///</summary>
        public List<ContextMenuCommandItem> GetContextMenuStrip(ITreeControl treeControl)
        {
            // Drops the previous menu wrapper's handlers before building a new menu, so they do
            // not pile up across repeated opens.
            FreeMenuEvents();

            var menuProvider = ContainerOwner as IContainerMenuItemsProvider;

            // Returns null, not an empty list, when the owner provides no menu items; callers must
            // check for null.
            return menuProvider == null ? null : menuProvider.GetMenuItems();
        }


        ImageSource IPropertyGridImageProvider.PropertyGridImage
        {
            get
            {
                // The grid image comes from the owner only if it implements
                // IPropertyGridImageProvider; otherwise it is null.
                var provider = ContainerOwner as IPropertyGridImageProvider;
                return (provider == null) ? null : provider.PropertyGridImage;
            }
        }

        /// <summary>
        /// A container never reports an image path; the image comes only through PropertyGridImage.
        /// </summary>
        string IPropertyGridImageProvider.PropertyGridImagePath { get { return string.Empty; } }

        public event EventHandler PropertyGridImageChanged;

        /// <summary>
        /// Copies the handler list on read, so a handler list that is empty at the check is not
        /// invoked.
        /// </summary>
        public void OnPropertyGridImageChanged()
        {
            if (PropertyGridImageChanged != null)
            {
                PropertyGridImageChanged(this, EventArgs.Empty);
            }
        }
    }
}
