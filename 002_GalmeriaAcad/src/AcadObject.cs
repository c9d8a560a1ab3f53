using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Galmeria.Common.Nets;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using Galmeria.Utils.NetLib;
using Galmeria.Studio.Utils;

namespace Galmeria.Acad
{
    /// <summary>
    /// Объект CAD.
    /// </summary>
    [Serializable]
    public abstract class AcadObject : Node, IAcadObject, Galmeria.Common.Nets.INode, IItemContainerOwner, INotifyPropertyChanged, IRefToDb
    {
		/// <summary>
		/// Relation with other node objects.
		/// </summary>
		private ClearableEmpty<HashSet<object>> _objectRefs = new ClearableEmpty<HashSet<object>>();

        /// <summary>
        /// Версия класса.
        /// </summary>
        public const int version = 1;

        /// <summary>
        /// Разрешено ли переименование содержимого.
        /// </summary>
        protected bool _isRemaningContent = true;

        protected AcadObject()
        {
            // ContentList is set only here, so it is never null after construction.
            this.ContentList = new ObservableCollectionAcadObject(this);
        }

        /// <summary>
        /// Загружает объект.
        /// </summary>
        public abstract void Load();

        /// <summary>
        /// Сохраняет объект.
        /// </summary>
        public abstract void Save();

        /// <summary>
        /// Сохраняет данный объект.
        /// </summary>
        public abstract void SaveMe();

        /// <summary>
        /// Сетка, в которой находится объект.
        /// </summary>
        public new AcadNet Net
        {
            get { return base.Net as AcadNet; }
        }

        /// <summary>
        /// Добавляет ссылку на связанный объект.
        /// </summary>
        public void AddRef(object objectRef)
        {
            // Equality is decided by the object's Equals and GetHashCode, so an equal object is
            // kept only once.
            if (!this._objectRefs.Value.Contains(objectRef))
                this._objectRefs.Value.Add(objectRef);
        }

        internal HashSet<object> ObjectRefs
        {
            get { return this._objectRefs.Value; }
        }

        /// <summary>
        /// Свойство изменено.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Список дочерних объектов.
        /// </summary>
        [UgoProperty(PrpType = PropertyType.Collection)]
        public ObservableCollectionAcadObject ContentList { get; private set; }

        /// <summary>
        /// Добавляет дочерний объект.
        /// </summary>
        public void AddChild(IAcadObject child)
        {
            if (child == null)
                return;

            // This object is saved before the child. ChildAdded then puts the child into this net
            // if it has none and raises the structure change.
            this.ContentList.Add(child);
            SaveMe();
            child.SaveMe();
            ((IItemContainerOwner)this).ChildAdded(child);
        }

        /// <summary>
        /// Удаляет дочерний объект.
        /// </summary>
        public void RemoveChild(IAcadObject child)
        {
            // Delete detaches the child and saves this object. A child whose AcId is null is
            // detached here, since Delete leaves it in place. The remaining children are then
            // renumbered.
            if (child.AcId.IsNull)
            {
                this.ContentList.Remove(child);
                SaveMe();
            }
            child.Delete();
            ((IItemContainerOwner)this).OnChildDeleted();
            ((IItemContainerOwner)this).ChildRemoved(child);
        }

        /// <summary>
        /// Удаляет все дочерние объекты.
        /// </summary>
        public void RemoveAllChildren()
        {
            // Delete removes each child from this ContentList, so the loop runs over a copy to
            // avoid changing the list while enumerating it.
            var children = new List<IAcadObject>();
            children.AddRange(this.ContentList);
            foreach (IAcadObject child in children)
                child.Delete();

            // Clear also drops children whose AcId is null, which Delete leaves in place.
            this.ContentList.Clear();
            ((IItemContainerOwner)this).SaveMe();
            ((IItemContainerOwner)this).ChildrenRemoved();
        }

		private GlobalId _acId = new GlobalId();
		/// <summary>
		/// идентификатор AcadObject.
		/// </summary>
		public GlobalId AcId
		{
			get
			{
				return this._acId;
			}
			set
			{
				this._acId = value;
			}
		}

		private string _titleName = "Без имени";
		/// <summary>
		/// Титульное имя. Обозначение.
		/// </summary>
        [UgoProperty]
        [NoteField(Text = "Титульное имя. Обозначение.[Выноска]")]
		public virtual string TitleName
		{
			get
			{
				return this._titleName;
			}
			set
			{
				this._titleName = value;
				// The tree binds to TreeText and Image, so those names are notified rather than
				// TitleName.
				this.NotifyPropertyChanged("TreeText"); //обновление имени в окне дерева объектов
				this.NotifyPropertyChanged("Image");    //обновление иконки в окне дерева объектов (на случай если она зависит от типа)
                this.OnObjectChanged();
			}
		}

		//Получает титульное имя, отдаля от родительского объекта до данного объекта, с разделителем
        /// <summary>
        /// Gets the full title name.
        /// </summary>
		public string GetFullTitleName(string separator)
		{
			var parentName = string.Empty;         //временая строка
			if(this.ParentObject != null)           //если есть родительский объект
			{   					               //получить его имя
				parentName = this.ParentObject.GetFullTitleName(separator);
			}
			// If the ancestors' names are all empty, only this title is returned. With "A", "B",
			// "C" and "/" the result is "A/B/C".
			if(string.IsNullOrEmpty(parentName))           //новая строка – имя родительского объекта, разделитель, и имя данного объекта
				return this.TitleName;

			return parentName + separator + this.TitleName;
		}

		/// <summary>
        /// Является ли AcadObject концевым узлом?
        /// Для AcadData всегда - да.
		/// </summary>
		public virtual bool IsTerminalNetObject
		{
			get
			{
				return false;
			}
		}


		/// <summary>
		/// Открывает объект CAD 
		/// </summary>
		public static AcadObject OpenObject(GlobalId id, AcadNet acadNet = null)
		{
			if (acadNet == null)
				acadNet = AcadNet.NewNet();

			if (id.IsNull)
				return null;

			if (IsDataObject(id))
				return AcadData.Open(id, acadNet);
            else
			    return AcadNode.Open(id, acadNet);
		}

		/// <summary>
		/// Изменяет объект в БД. Следует вызывать после редактирования объекта, когда все дочерние объекты успешно сохранены
		/// </summary>
		public void Modify()
		{
		    var net = Net;
            if(net != null)
                net.ModifyObject(this);
		}

		/// <summary>
		/// Удаляет объект 
		/// </summary>
		public void Delete()
		{
			// An object with a null id is left untouched: it is not removed from its parent, not
			// deleted from the store, and no events are raised.
			if (this.AcId.IsNull)
				return;

			// The parent is detached and saved before the record is deleted, so the saved parent
			// no longer lists this object.
			if (this.ParentObject != null)  //удаление объекта из родительского 
			{                               //(если вызывается у DocRoot, то ParentObject всегда равен нулю)
				IAcadObject parentObject = this.ParentObject;
				parentObject.ContentList.Remove(this);
                parentObject.SaveMe();
			}

			if (IsDataObject(this.AcId))
				ToolwareModule.DoCreator.Delete(this.AcId);
			else
				ToolwareModule.WoCreator.Delete(this.AcId);

			// Only this object's record is deleted through the creators. Descendants only get
			// OnDelete and are removed from the net.
			this.OnThisDelete();
		}

        private void OnThisDelete()
        {
            this.OnDelete();
            // Master-slave links are cleared before the children are visited.
            if (this is AcadMasterSlaveObject)
            {
                var masterSlaveObject = this as AcadMasterSlaveObject;
                masterSlaveObject.Master = null;
                masterSlaveObject.RemoveAll();
            }
            foreach (AcadObject acadObject in this.ContentList)
            {
                if (acadObject != null)
                    acadObject.OnThisDelete();
            }

			var net = Net;
			if (net != null)
				net.RemoveNetNode(this);
        }


		/// <summary>
		/// Проверка-ссылка на родителя
		/// </summary>
		public IAcadObject MainOwner
		{
			get
			{
				// Returns this object when it has no parent.
				IAcadObject owner = this;

				while (owner.ParentObject != null)
					owner = owner.ParentObject;

				return owner;
			}
		}


		/// <summary>
		/// Главный объект-контейнер AcadNode
		/// </summary>
        [NoteField(Text = "Главный объект")]
		public IAcadObject MainAcadNodeOwner
		{
			get
			{
				// Returns the nearest AcadNode, starting with this object itself, or null when
				// there is none up to the root.
				if (this is AcadNode)
					return this; //Если это AcadNode, то сам себе и есть - главный

				IAcadObject owner = this;

				while (owner.ParentObject != null)
				{
					owner = owner.ParentObject;
					if (owner is AcadNode)
						return owner;
				}

				return null; //Это значит, что на самом верху не проверяемый тип - это ошибка, если верхний не DocRoot
			}
		}


		#region ObjectChanged

        bool isObjectChanged = false;
        /// <summary>
        /// Объект изменен
        /// </summary>
		public event EventHandler ObjectChanged;

        /// <summary>
        /// Вызывает событие ObjectChanged.
        /// </summary>
        public void OnObjectDirectChanged()
        {
            // Raised immediately, regardless of net or update mode.
            if (this.ObjectChanged != null)
                this.ObjectChanged(this, EventArgs.Empty);
        }
		/// <summary>
		/// Вызывает событие ObjectChanged
		/// </summary>
		public void OnObjectChanged()
		{
		    var net = Net;
            // With no net the change is dropped entirely; it is neither raised nor flagged for
            // later.
            if (net == null)
                return; // похоже этот объект не в сетке, не стоит бросать исключения

            // In update mode the event is only flagged. SendCashedEvents later raises it once,
            // however many changes were made.
            if (net.IsUpdateMode)
            {
                this.isObjectChanged = true;
                return;
            }
            if (this.ObjectChanged != null)
                this.ObjectChanged(this, EventArgs.Empty);
		}

		#endregion


		#region ObjectStructChanged
		
        bool isObjectStructChanged = false;
        /// <summary>
        /// Структура объекта изменена
        /// </summary>
		public event EventHandler ObjectStructChanged;

        /// <summary>
        /// Вызывает событие ObjectStructChanged.
        /// </summary>
        public void OnObjectDirectStructChanged()
        {
            // Raised immediately, regardless of net or update mode, and never passed to the
            // parent.
            if (this.ObjectStructChanged != null)
                this.ObjectStructChanged(this, EventArgs.Empty);
        }
		/// <summary>
		/// Вызывает событие ObjectStructChanged
		/// </summary>
		public void OnObjectStructChanged()
		{
			if (this.Net == null)
				return; // похоже этот объект не в сетке, не стоит бросать исключения

			// Propagation to the parent below runs even in update mode, so every ancestor is
			// flagged too.
			if (this.Net.IsUpdateMode)
			{
				this.isObjectStructChanged = true;
			}
			else
			{
				if (this.ObjectStructChanged != null)
					this.ObjectStructChanged(this, EventArgs.Empty);
			}

            // Нативка не посылает это событие вверх, работать нужно без этого
            var isNativeApp = (ApplicationTypeEnum)EnumManager.GetValueForString
                    (typeof(ApplicationTypeEnum), ApplicationInformation.AppType) == ApplicationTypeEnum.Native;
            // In the native application type the change is not passed up to ancestors.
            if (isNativeApp)
                return;

            // При изменении объекта, вызывать это изменения и на родительском объекте
            // Это нужно в основном для обновления дерева объектов. Скажем удалили отсечку.
            // Если не вызывать событие выше, то дерево не поймет что нужно обновить ее элементы.
            if (this.ParentObject != null)
                this.ParentObject.OnObjectStructChanged();
		}


        /// <summary>
        /// Send events cashing in updata cash mode
        /// </summary>
        public void SendCashedEvents()
        {
            // Each event fires at most once per update, and both flags are cleared afterwards
            // whether or not anyone is subscribed.
            if (this.isObjectChanged)
            {
                if (ObjectChanged != null)
                    ObjectChanged(this, EventArgs.Empty);
            }

            if (this.isObjectStructChanged)
            {
                if (ObjectStructChanged != null)
                    ObjectStructChanged(this, EventArgs.Empty);
            }

            this.isObjectChanged = false;
            this.isObjectStructChanged = false;
        }
		#endregion


		/// <summary>
		/// Событие слушателям object
		/// </summary>
		protected virtual void OnDelete()
        {
		}


		/// <summary>
		/// Событие слушателям, что объект изменил свой вид в окне объектов DocStudio
		/// </summary>
		public void OnPropertyGridImageChanged()
		{
            this.NotifyPropertyChanged("Image");
		}

		/// <summary>
		/// id содержащего объекта 
		/// </summary>
		public GlobalId ParentObjectId
		{
			get
			{
                // The getter ignores the value written by the setter. The setter only feeds the
                // fallback in ParentObject.
                var parObject = this.ContentList.Parent;
				if (parObject == null)
					return new GlobalId(); //Нет навигации от контейнера
				else
					return parObject.AcId;
			}
			set
			{
				this._parentObjectId = value;
			}
		}

		GlobalId _parentObjectId = new GlobalId();

		private IAcadObject _parentObject = null;
		/// <summary>
		/// Объект-владелец 
		/// </summary>
		public IAcadObject ParentObject
		{
			get
			{
				// The link through ContentList wins. The stored id is opened through the net only
				// when that link is null.
				_parentObject = this.ContentList.Parent;

				if (_parentObject != null) return _parentObject;

				if (_parentObjectId.IsNull)
					return null;

				var net = Net;
                // In builds where the assert does nothing, a missing net still yields null.
                CwAssert.Assert(net != null);
                if (net == null)
                    return null;

                _parentObject = net.OpenObject(_parentObjectId);
                return _parentObject;
			}
		}

		/// <summary>
		/// Возвращает объект-владелец определенного типа
		/// </summary>
		public IAcadObject GetParentOfType(Type type)
		{
			// The type must match exactly; subclasses do not match. The search climbs until the
			// root, then returns null.
			if (ParentObject == null) 
				return null;

			if (ParentObject.GetType() == type) 
				return ParentObject;

			return ParentObject.GetParentOfType(type);
		}

        #region Implementation of IItemContainerOwner

        void IItemContainerOwner.OnChildDeleted()
        {
            this.RenameContent();
        }

        /// <summary>
        /// Renames the content.
        /// </summary>
        public void RenameContent()
        {
            // Numbering starts at 1, so with default name "X" the children become "X1", "X2" and
            // so on. Each title change raises its own events.
            var i = 0;
            if ((this as IItemContainerOwner).IsRenaming)
            {
                foreach (IItemContainerOwner owner in ContentList)
                {
                    i++;
                    owner.ContentName = owner.ContentNameDef + i.ToString();
                }
            }
        }

        string IItemContainerOwner.ContentNameDef
        {
			get { return this.ContentNameDefault; }
        }

		/// <summary>
		/// Gets the default value of ContentName
		/// </summary>
		protected virtual string ContentNameDefault
		{
			get { return "Без имени"; }
		}

        string IItemContainerOwner.ContentName
        {
			get { return this.TitleName; }
			set { this.TitleName = value; }
        }

        string IItemContainerOwner.NewContentName
        {
            // With three children this gives "3".
            get { return ContentList.Count.ToString(); }
        }

        void IItemContainerOwner.SaveMe()
        { 
            SaveMe();
        }

        bool IItemContainerOwner.IsRenaming
        {            
            get { return _isRemaningContent; }
        }
        #endregion

		public virtual string TreeText
		{
			get
			{
				return this.TitleName;
			}
			set
			{
				this.TitleName = value;
			}
		}

		public virtual Enum Image
		{
			get
			{
				return null;
			}
		}

		public virtual CwColor TextColor
		{
			get
			{
				return GalvaRio.Utils.SystemColors.ControlTextBrushColor;
			}
		}
		#region AcadObjectChanged

        void IItemContainerOwner.ChildAdded(IItemContainerOwner child)
        {
            var childObj = child as AcadObject;

            if (childObj != null && //в сетке подключился новый объект
                childObj.Net == null && this.Net != null)
            {
                this.Net.AddNetNode(childObj);
            }

            this.OnObjectStructChanged();
        }

        void IItemContainerOwner.ChildRemoved(IItemContainerOwner child)
        {
            this.OnObjectStructChanged();
        }

        void IItemContainerOwner.ChildrenRemoved()
        {
            this.OnObjectStructChanged();
        }

		#endregion


		/// <summary>
		/// Переместить элемент вверх по списку
		/// </summary>
		public void UpChild(IAcadObject child)
		{
			// An index of -1 (not found) and 0 (already first) both leave the list unchanged. A
			// child at 2 moves to 1.
			int index = GetChildIndex(child);
			if (index <= 0) 
				return;

			IAcadObject obj = ContentList[index];
			ContentList.Remove(obj);
			ContentList.Insert(index - 1, obj);
            SaveMe();
			this.OnObjectStructChanged();
		}

		/// <summary>
		/// Переместить элемент вниз по списку
		/// </summary>
		public void DownChild(IAcadObject child)
		{
			int index = GetChildIndex(child);

			// Nothing changes for a child that is last or not found.
			if (index >= ContentList.Count - 1 || index < 0)
				return;

			IAcadObject obj = ContentList[index];
			ContentList.Remove(obj);
			ContentList.Insert(index + 1, obj);
            SaveMe();
			this.OnObjectStructChanged();
		}

		/// <summary>
		/// Возвращает индекс дочернего элемента
		/// </summary>
		public int GetChildIndex(IAcadObject child)
		{
			for (int i = 0; i < ContentList.Count; i++)
			{
				IAcadObject childObj = ContentList[i];
				// Null entries are skipped, so they are never matched.
				if (childObj == null)
					continue;

				if (child == childObj)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Получить список объектов необходимого типа и подтипов  
		/// </summary>
		public List<T> GetChildren<T>(Type objType) where T : class
		{
			List<T> objList = new List<T>();

			foreach (IAcadObject accObj in this.ContentList)
			{
				// An item is returned only if it is both assignable to objType and a T.
				if (objType.IsAssignableFrom(accObj.GetType()))
				if (accObj is T)
					objList.Add(accObj as T);
			}
			return objList;
		}

		/// <summary>
		/// Получить первый встретивщиїсь объект необходимого типа и подтипов  
		/// </summary>
		public T GetChild<T>(Type objType) where T : class
		{
			foreach (IAcadObject accObj in this.ContentList)
			{
				if (objType.IsAssignableFrom(accObj.GetType()))
				if (accObj is T)
				{
					return accObj as T;
				}
			}
			return null;
		}

		/// <summary>
		/// Сообщает является ли объект, объектом Data
		/// </summary>
		static public bool IsDataObject(GlobalId id)
		{
			// A null id is never a data object.
			if (id.IsNull)
				return false;

			if (ToolwareModule.AcadServices.WoFactory.IsDataObject(id))
				return true;
			
			return false;
		}

		/// <summary>
		/// Сообщает является ли объект, объектом Wise
		/// </summary>
		static public bool IsWiseObject(GlobalId id)
		{
			if (id.IsNull)
				return false;

			if (ToolwareModule.AcadServices.WoFactory.IsWiseObject(id))
				return true;

			return false;
		}

		/// <summary>
		/// Жив ли объект? (Такого объекта нет в таблице сиротки)
		/// </summary>
		public bool IsObjectAlive
		{
			get
			{
				return ToolwareModule.AcadServices.FarLinkService.isObjectAlive(this.AcId);
			}
		}

        protected virtual IDbObject EmptyDbRef()
        {
            var msg = string.Format("Method CreateDbRef not implemented in {0}", GetType().Name);
            throw new Exception(msg);
        }

        IDbObject IRefToDb.EmptyDbRef
        {
            get
            {
                try
                {
                    // Exceptions from EmptyDbRef, including the base "not implemented" one, become
                    // null through this interface only.
                    return EmptyDbRef();
                }
                catch 
                {
                    return null; 
                }
            }
        }

        private bool doThrowException = true;

        IDbObject IRefToDb.RefToDb
        {
            get
            {
                try
                {
                    doThrowException = false;
                    // The base GetDbId returns -2 only while doThrowException is false, so -2 here
                    // means the subclass does not override GetDbId and has no database record.
                    // Without the flag, the base version would throw.
                    if (GetDbId() == -2)
                        return null;
                }
                catch (Exception)
                {
                    return null;
                }
                finally
                {
                    // The flag is restored even when GetDbId throws, so later direct calls to the
                    // base GetDbId still throw.
                    doThrowException = true;
                }

                // DbRef calls GetDbId again with the flag back on. This line is reached only when
                // an override returned something other than -2.
                return this.DbRef;
            }
        }

        /// <summary>
        /// The base version throws unless it is called through IRefToDb.RefToDb. Subclasses with a
        /// database record must override it.
        /// </summary>
        protected virtual int GetDbId()
        {
            if (doThrowException)
            {
                var msg = string.Format("Method GetDbId not implemented in {0}", GetType().Name);
                throw new Exception(msg);
            }

            return -2;
        }

        /// <summary>
        /// In some CAD-object may have different CAD properties, for example
        /// Parameter can has DB properties, or not.
        /// </summary>
        public IDbObject Db 
        { 
            get { return DbRef; }
        }

        public IDbObject DbRef
        {
            get
            {
                // The cached object is reused only while its DbId equals the current id. If the id
                // changes, for example from 5 to 7, the record is loaded again.
                var dbId = GetDbId();
                if (_dbRef != null && _dbRef.DbId == dbId)
                    return _dbRef;

                LoadDbObject(dbId);

                return _dbRef;
            }
        }
    
        /// <summary>
        /// The cache is not serialized, so it is rebuilt on the first DbRef access after
        /// deserialization.
        /// </summary>
        [NonSerialized]
        IDbObject _dbRef;

        /// <summary>
        /// The result is the stored record when the proxy finds one for this id. Otherwise it is
        /// the empty etalon itself, or null when EmptyDbRef returns null.
        /// </summary>
        private void LoadDbObject(int dbId)
        {
            _dbRef = null;
            var etalon = EmptyDbRef();
            if (etalon != null)
            {
                var type = etalon.GetType();
                var dbObj = ToolwareModule.DatabaseProxy.GetDataObject(type, dbId);
                if (dbObj != null)
                {
                    _dbRef = dbObj.Object as IDbObject;
                    return;
                }

                _dbRef = etalon;
            }
        }
    }
}
