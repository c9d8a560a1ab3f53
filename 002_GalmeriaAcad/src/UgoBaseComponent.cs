/*
 * Manages the Ugo block library: adding and removing source files, reloading the list filtered by
 * the current type registry, and opening selection windows. Each ShowUgoBase overload builds a
 * window through CreateForm, shows it modally, records the last selection and returns the chosen
 * data only for a confirmed, non-null choice. A REPLACE_UGO result in two of the overloads
 * triggers a group replacement of blocks in the drawing instead. activate creates the shared
 * repository, so it must run before ReloadUgoBase or any window that uses that repository.
 */
using static GalvaRio.Utils;
using System;
using System.Collections.Generic;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Data;

namespace Galmeria.Acad
{
    public class UgoBaseComponent : CwComponent
	{
        /// <summary>
        /// Carries the window's last selection so the next window opened through CreateForm can
        /// restore it.
        /// </summary>
        internal sealed class LastSelectedData
        {
            public List<string> CategoryName
            {
                get { return _categoryName; }
                set { _categoryName = value; }
            }
            private List<string> _categoryName = new List<string>();
            
            public int UgoTypeId { get; set; }
            
            public string UgoName { get; set; }
            
            public string FileName { get; set; }

        }
        /// <summary>
        /// Starts as an empty array rather than null, so UgoList is safe to enumerate before the
        /// first reload.
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        //Массив загруженных элементов из базы
        private WoUgoData[] _ugoList = new WoUgoData[0];
        
        [NotCheckedFieldOrPropCwComponent]
        //из интерфейса редактирования Ugo свойств
        private LastSelectedData _lastSelected;
        //Тип окна редактирования Ugo Базы
        public enum UgoEditorFormView
        {
            STANDART,
            STANDART_WITH_FILTER
        }
        [NotCheckedFieldOrPropCwComponent]
        private UgoEditorFormView _ugoEditorType;

        [NotCheckedFieldOrPropCwComponent]
        private readonly UgoCatalogList _catalogList = new UgoCatalogList();
        
        [NotCheckedFieldOrPropCwComponent]
        private UgoRepository _ugoRepository;
        /// <summary>
        /// Each call replaces the repository with a new one; the UgoEditorType setter also calls
        /// this, discarding the previous repository.
        /// </summary>
        public override int activate()
        {
            _ugoRepository = new UgoRepository();
            return base.activate();
        }

        public UgoCatalogList CatalogList
        {
            get { return _catalogList; }
        }

        public WoUgoData[] UgoList
        {
            get
            {
                return _ugoList;
            }
        }

        /// <summary>
        /// Добавить файл в Ugo базу
        /// </summary>
        /// <param name="fileName">Путь к файлу</param>
        /// <returns>Возвращает false если процесс был прерван</returns>
        public bool AddUgoFile(string fileName) {
            //file exsist?
            string[] files = ToolwareModule.AcadServices.Ugo.getUgoFiles();
	        // The duplicate check is an exact string comparison with the registered paths; on a
	        // match the user is told and false is returned.
	        foreach (var f in files) {
		        if (f == fileName)
		        {
		            MessageBox.Show(fileName + "\nФайл уже используется в УГО базе");
		            return false;
		        }
	        }
	        // A non-sOK code from addUgoFile returns false; unlike RemUgoFile, no reload follows a
	        // successful add.
	        if (ToolwareModule.AcadServices.Ugo.addUgoFile(fileName) != ErrCode.sOK) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Исключить файл из Ugo базы.
        /// </summary>
        /// <param name="fileName">Путь к файлу</param>
        public void RemUgoFile(string fileName)
        {
            ToolwareModule.AcadServices.Ugo.remUgoFile(fileName);
            // The local list and catalog are rebuilt so they no longer show the removed file's
            // blocks.
            ReloadUgoBase();
        }

        /// <summary>
        /// Перезагрузка Ugo базы.
        /// </summary>
        public void ReloadUgoBase()
        {
            ToolwareModule.AcadServices.Ugo.reloadUgoBase();
            //Удаляем элементы не из текущего профиля
            var needAr = new System.Collections.Generic.List<WoUgoData>();
            foreach (var u in ToolwareModule.AcadServices.Ugo.getUgoList()) {
                // Elements with a type id of 0 or less are always kept; others are kept only if
                // registered. For example, id 0 is kept, and id 7 is kept only when
                // ContainsTypeId(7) is true.
                if (u.UgoElemTypeId <= 0 || ToolwareModule.UgoTypes.ContainsTypeId(u.UgoElemTypeId)) {
                    needAr.Add(u);
                }
            }
            _ugoList = needAr.ToArray();
            // The catalog and the repository tree are refreshed from the filtered array; RegenTree
            // needs the repository created by activate.
            _catalogList.LoadCatalog(_ugoList);

            _ugoRepository.RegenTree();
        }

        /// <summary>
        /// Определить точку вставки вручную для элемента Ugo
        /// </summary>
        public void SetPlugPoint()
        {
           ToolwareModule.AcadServices.Ugo.setPlugPoint();
        }

        /// <summary>
        /// Открыть форму редактирования Ugo параметров
        /// </summary>
        public void SetUgoProperties()
        {
            GlobalId blockId = ToolwareModule.AcadServices.Selection.selectBlock("\nУкажите блок УГО");
            // Cancelling the block prompt leaves everything unchanged.
            if (blockId.IsNull)
            {
                return;
            }
            ObjectId objId = ToolwareModule.AcadServices.WoFactory.GetIdByHandle(blockId.handle);
            WoUgoData curData;
            // The return code is not checked, so the form receives whatever curData holds after
            // the call.
            ToolwareModule.AcadServices.Ugo.getBlockUgoData(objId, out curData);
            using (var form = GetNewForm())
            {
                form.UgoData = curData;
                // Only an OK result writes the edited data back to the block.
                if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                ToolwareModule.AcadServices.Ugo.setBlockUgoData(objId, form.UgoData);
            }
        }

        public bool ShowUgoBase(out WoUgoData ugoData, bool isShowDbAgent)
        {
            // Passes no repository, so the shared one from activate is used.
            var w = CreateForm(isShowDbAgent ? UgoBaseWindow.UgoWindowFilterType.FromDB : UgoBaseWindow.UgoWindowFilterType.None, null);
            w.ShowDialog();
            // The selection is recorded before the result is checked, so even a cancelled window's
            // position is remembered.
            SaveSelected(w);
            // Assigned before any early return, so callers always receive a fresh WoUgoData on
            // failure.
            ugoData = new WoUgoData();
            if (!w.DialogResult.Value)
            {
                return false;
            }
            var element = w.SelectedItem;
            if (element == null)
            {
                return false;
            }
            ugoData = element.Data;
            // A replacement is carried out on the drawing and the method returns false, although
            // ugoData still holds the chosen element.
            if (w.UgoResult == UgoBaseWindow.UgoResultEnum.REPLACE_UGO)
            {
                ChangeUgoForElementGroup(ugoData);
                return false;
            }
            return true;
        }

        private UgoBaseWindow CreateForm(UgoBaseWindow.UgoWindowFilterType filterType, UgoRepository form = null)
        {
            var wnd = new UgoBaseWindow();
            if (form == null)
            {
                wnd.InitUgoBaseWnd(_ugoRepository, filterType);
            }
            else
            {
                wnd.InitUgoBaseWnd(form, filterType);
            }
            if (_lastSelected != null)
            {
                wnd.SetLastSelected(_lastSelected);
            }
            return wnd;
        }

        public bool ShowUgoBase(out WoUgoData ugoData, int ugoTypeId, bool isShowDbAgent)
        {
	        ugoData = new WoUgoData();
            // Uses a repository built for this type id instead of the shared one.
            var form = new UgoRepository(ugoTypeId);
            var window = CreateForm(isShowDbAgent ? UgoBaseWindow.UgoWindowFilterType.FromDB : UgoBaseWindow.UgoWindowFilterType.None, form);
            window.ShowDialog();
            SaveSelected(window);
            if (!window.DialogResult.Value)
            {
                return false;
            }
            var element = window.SelectedItem;
            if (element == null)
            {
                return false;
            }
            ugoData = element.Data;
            if (window.UgoResult == UgoBaseWindow.UgoResultEnum.REPLACE_UGO)
            {
                ChangeUgoForElementGroup(ugoData);
                return false;
            }
            return true;
        }

        private void SaveSelected(UgoBaseWindow window)
        {
            _lastSelected = window.GetLastSelected();
        }
        
        public bool ShowUgoBase(out WoUgoData ugoData, int ugoTypeId, string formTitle)
        {
            ugoData = new WoUgoData();
            var form = new UgoRepository(ugoTypeId);
            var window = CreateForm(UgoBaseWindow.UgoWindowFilterType.None, form);
            window.Title = formTitle;
            window.ShowDialog();
            SaveSelected(window);
            if (!window.DialogResult.Value)
            {
                return false;
            }
            var element = window.SelectedItem;
            if (element == null)
            {
                return false;
            }
            // Any non-default result, including REPLACE_UGO, returns false here without starting a
            // group replacement.
            if (window.UgoResult != default(UgoBaseWindow.UgoResultEnum))
            {
                return false;
            }
            ugoData = element.Data;
            return true;
        }

        /// <summary>
        /// Открыть базу Ugo с загруженным каталогом по конкретному типу
        /// </summary>
        /// <param name="ugoData">Возвращает выбранный блок</param>
        /// <param name="ugoTypeId">Тип блока</param>
        /// <param name="dbId">Идентификатор в БД</param>
        /// <returns>Возвращает true если подтвержден Ок.</returns>
        public bool ShowUgoBase(out WoUgoData ugoData, int ugoTypeId, int dbId) {
            return ShowUgoBase(out ugoData, ugoTypeId, dbId, false);
        }
        /// <summary>
        /// Открыть форму Ugo базы
        /// </summary>
        /// <param name="ugoData">Возвращает выбранный блок</param>
        /// <param name="ugoTypeId">Тип устройства для фильтра</param>
        /// <param name="dbId">Идентификатор в БД</param>
        /// <param name="isBackable">Возможность возврата к выбору других устройств</param>
        /// <returns>Если единичек выбран, то возвращает true иначе false</returns>
        public bool ShowUgoBase(out WoUgoData ugoData, int ugoTypeId, int dbId,
                                bool isBackable)
        {
            
	        ugoData = new WoUgoData();
            // The repository is narrowed by both type id and database id, and the window always
            // uses the FromDB filter.
            var form = new UgoRepository(ugoTypeId, dbId);
            var window = CreateForm(UgoBaseWindow.UgoWindowFilterType.FromDB, form);
            window.IsBackable = isBackable;
            
            window.ShowDialog();
            SaveSelected(window);
            
            if (!window.DialogResult.Value)
            {
                return false;
            }
            var element = window.SelectedItem;
            if (element == null)
            {
                return false;
            }
            if (window.UgoResult != default(UgoBaseWindow.UgoResultEnum))
            {
                return false;
            }
            ugoData = element.Data;
            return true;
        }

        /// <summary>
        /// Открыть базу Ugo
        /// </summary>
        /// <returns>Имя созданного View-элемента</returns>
        public string selectUgoView()
        {
            try
            {
                // The default null repository argument makes the window use the shared repository.
                var wnd = CreateForm(UgoBaseWindow.UgoWindowFilterType.None);
                wnd.ShowDialog();
                SaveSelected(wnd);
                if (!wnd.DialogResult.Value)
                {
                    return string.Empty;
                }
                var element = wnd.SelectedItem;
                if (element == null)
                {
                    return string.Empty;
                }
                // Returns the name produced by CreateUgoView; any exception is logged and an empty
                // string is returned.
                return ToolwareModule.WoCreator.CreateUgoView(element.Data);
            }
            catch (System.Exception e)
            {
                Galmeria.Studio.Utils.ExceptionLogger.Log(e);
            }
            return string.Empty;
        }

        public void ReloadUgo(string fileName, string ugoName)
        {
            ToolwareModule.AcadServices.Ugo.reloadUgo(fileName, ugoName);
        }

        public UgoEditorFormView UgoEditorType
        {
            get
            {
                return _ugoEditorType;
            }
            set
            {
                _ugoEditorType = value;
                // Reactivation recreates the repository whenever the editor type changes.
                activate();
            }
        }

        #region IEditorUgoForm
        internal interface IEditorUgoForm : IDisposable
        {
            System.Windows.Forms.DialogResult ShowDialog();

            WoUgoData UgoData { get; set; }
        }
        #endregion
        //Получить новый экземпляр формы свойств элементов Ugo
        //Исходя из типа
        private IEditorUgoForm GetNewForm()
        {
            // Any enum value outside the two known views throws.
            switch (UgoEditorType)
            {
                case UgoEditorFormView.STANDART:
                    {
                        return new UgoPropertiesForm();
                    }
                case UgoEditorFormView.STANDART_WITH_FILTER:
                    {
                        return new UgoPropertiesFormWithFilter();
                    }
                default: throw new Exception("Не известны тип редактора УГО");
            }
        }


        internal void enableUgoAction()
        {
        }

        internal void disableUgoAction()
        {
        }

        private void ChangeUgoForElementGroup(WoUgoData newData)
        {
            // An empty selection ends the replacement with no changes.
            GlobalId[] blockIds = ToolwareModule.AcadServices.Selection.selectWoSet("\nУкажите группу элементов для смены УГО");
            if (blockIds.Length == 0)
            {
                return;
            }
            var ugoId = ToolwareModule.AcadServices.Ugo.getUgoId(newData.FileName, newData.UgoName);
            // If the new block cannot be found, no node is changed.
            if (ugoId.IsNull)
            {
                return;
            }
            AcadNet net = AcadNet.NewNet();
            List<GlobalId> changedConnectors = new List<GlobalId>();
            for (int i = 0; i < blockIds.Length; i++)
            {
                GlobalId gid = blockIds[i];
                AcadNode node = net.OpenObject(gid) as AcadNode;
                // A node is skipped if it cannot be opened, has no Ugo id, its block cannot be
                // resolved or read, its element type differs from the new data, or it already uses
                // the target block.
                if (node == null)
                {
                    continue;
                }
                if (node.UgoId.IsNull)
                {
                    continue;
                }
                ObjectId nodeUgoId = ToolwareModule.AcadServices.WoFactory.GetIdByHandle(node.UgoId.handle);
                if (nodeUgoId.IsNull)
                {
                    continue;
                }
                WoUgoData currentUgoData;
                if (ToolwareModule.AcadServices.Ugo.getBlockUgoData(nodeUgoId, out currentUgoData) != ErrCode.sOK)
                {
                    continue;
                }
                if (currentUgoData.UgoElemTypeId != newData.UgoElemTypeId)
                {
                    continue;
                }
                if (nodeUgoId.objId == ugoId.objId)
                {
                    continue;
                }
                node.ChangeUgoId(ugoId);
                // Connectors are collected first and checked after the loop, so all block changes
                // are done before any link check.
                changedConnectors.AddRange(ToolwareModule.AcadServices.GraphIterator.getNodes(gid));
            }

            foreach (var changedConnector in changedConnectors)
            {
                ObjectId conId = ToolwareModule.AcadServices.WoFactory.GetIdByHandle(changedConnector.handle);
                if (conId.IsNull)
                {
                    continue;
                }
                
                // The list is not deduplicated, so a connector returned for two nodes is checked
                // twice.
                ToolwareModule.AcadServices.LinkService.checkNode(conId);
            }
            
        }

        #region События
        public event EventHandler NeedSave;

        public void OnNeedSave()
        {
            // The null check covers the case where no handler is subscribed.
            if (NeedSave != null)
            {
                NeedSave(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Поддержка фильтрации
        public bool IsUseUgoFilters { get; set; }
        public bool IsUseDbFilters { get; set; }
        #endregion


        internal void BuildSortTable(UgoSortTable curSortTable)
        {
            // Roots is reached through the IUgoRepository interface of the shared repository.
            BuildSortTable(((IUgoRepository)_ugoRepository).Roots, curSortTable);
        }

        private void BuildSortTable(IEnumerable<CatalogItem> catalogItems, UgoSortTable sortTable)
        {
            foreach (var item in catalogItems)
            {
                // The recursion mirrors the catalog tree; each new node is marked sorted and uses
                // the item's text as both Name and Text.
                var newChild = new UgoSortTable {IsSorted = true, Name = item.Text, Text = item.Text};
                sortTable.Children.Add(newChild);
                BuildSortTable(item.GetChildren<CatalogItem>(), newChild);
            }
        }
    }
}
