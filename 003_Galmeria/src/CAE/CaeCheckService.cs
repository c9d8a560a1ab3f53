/*
 * Runs a list of CAE checks against an AcadNet, either through a modal CheckForm loop or silently
 * with no form. Both paths run InitializeChecks first. It builds one data accumulator from the
 * first check and gives it, with the net, to every check and its nested child checks. The
 * interactive path shows the form again until it closes with NONE. Between dialogs it zooms to and
 * highlights, or shows on the plan, the error objects of the check or error item recorded through
 * ICheckMgr. Afterwards it clears the checks and resets the list and selections to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galmeria.Acad;

using static Galmeria.Acad.ToolwareModule;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using Galmeria.Studio;
using Galmeria.Studio.Tree;
using Galmeria.Platform.ModuleBase;
using Galmeria.ModuleBase;
using Galmeria.Settings;


namespace Galmeria.CAE
{
    public class CaeCheckService : CwComponent, ICheckMgr
    {
        #region Fields and properties

        /// <summary>
        /// Re-entry guard for the interactive DoCheck: it is true while the form loop runs and the
        /// finally block resets it.
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        private bool _checksStarted = false;
        [NotCheckedFieldOrPropCwComponent]
        private List<CaeBaseCheck> _checkList = new List<CaeBaseCheck>();
        /// <summary>
        /// Replaced by each DoCheck call and set to null when a run ends, so the ICheckMgr members
        /// that use it see null between runs.
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        private CaeBaseCheck _selected = null;
        [NotCheckedFieldOrPropCwComponent]
        private CaeCheckErrorObj _selectedErrorObj = null;
        /// <summary>
        /// Defaults to true; the three-argument DoCheck overrides it for one run and then sets it
        /// back to true.
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        private bool _isShowOnPlanBtn = true;

        public bool ChecksStarted { get { return _checksStarted; } }
        #endregion

        #region Interface methods and properties

        /// <summary>
        /// Loads the bank first, then runs the checks in list order. A check that throws is logged
        /// under its NameOfCheck, and the checks after it still run.
        /// </summary>
        void ICheckMgr.StartChecking() /*проведение контроля*/
        {
            try
            {
                // Any failure of the bank load is swallowed, so checking goes on without it.
                AcadServices.Bank.loadBank();
            }
            catch
            { ;}

            foreach (var check in this._checkList)
            {
                try
                {
                    check.DoCheck();
                }
                catch (Exception ex)
                {
                    ExceptionLogger.Log(ex, check.NameOfCheck);
                }
            }
        }

        void ICheckMgr.CheckingSelected(CaeBaseCheck check)
        {
            _selected = check;
        }

        CaeBaseCheck ICheckMgr.Selected
        {
            get { return _selected; }
        }

        CaeCheckErrorObj ICheckMgr.SelectedErrorObj
        {
            get { return _selectedErrorObj; }
        }

        List<CaeBaseCheck> ICheckMgr.CheckList
        {
            get { return _checkList; }
        }

        bool ICheckMgr.IsExistErrorObj
        {
            // Is false when no check is selected, so callers need no null test.
            get { return _selected != null && _selected.IsErrorObjExistOnPlan; }
        }

        void ICheckMgr.CheckingSelectedObj(CaeCheckErrorObj obj)
        {
            _selectedErrorObj = obj;
        }

        #endregion Interface methods and properties						

        /// <summary>
        /// Проводит контроль в режиме с привязкой к плану
        /// </summary>
        /// <param name="net">КШ, в контексте которой ведется создание текущего плана тех.задания. Если его не указать (= null), создается новый КШ для создаваемого плана.</param>
        /// <param name="checkList">Список проверок для проведения.</param>
        /// <param name="isShowOnPlanBtn">Нужно ли отображать кнопку "Отобразить на плане" в форме выбора проверок для проведения</param>
        public void DoCheck(AcadNet net, List<CaeBaseCheck> checkList, bool isShowOnPlanBtn)
        {
            this._isShowOnPlanBtn = isShowOnPlanBtn;

            this.DoCheck(net, checkList);

            this._isShowOnPlanBtn = true;
        }


        /// <summary>
        /// Interactive run: sets up the checks and then loops the modal form. Each close of the
        /// form saves check settings and, depending on ResDlg, acts on the plan before reopening.
        /// </summary>
        public void DoCheck(AcadNet net, List<CaeBaseCheck> checks)    /*Вызывается для проведения контроля*/
        {
            // A second call while a run is in progress only shows the message and returns, leaving
            // the current list and selections untouched.
            if (this.ChecksStarted)
            {
                GalvaRio.Utils.MessageBox.Show("На другом плане уже открыто окно проверок.", "Ошибка");
                return;
            }
            try
            {
                this._checksStarted = true;
                
                _checkList = checks;

                CheckForm frm = new CheckForm();
                frm.IsShowOnPlan = _isShowOnPlanBtn;
                
                frm.SetManager(this);
                frm.CurNet = net;
                //setting CurNet for CAE
                if (frm.CurNet == null)
                {
                    // With no net given, the checks get a freshly created one.
                    frm.CurNet = AcadNet.NewNet();
                }
                InitializeChecks(_checkList, frm.CurNet);

                frm.ClearForm();
                frm.ExpandAll();
                frm.UpdateView();

                frm.ShowDialog();
                // Settings are saved after every close of the dialog, not just the last, so each
                // choice made in the form is kept.
                CheckSettings.Save(_checkList);

                // Example: the form closes with SHOW_ALL_ON_PLAN, the selected check's objects are
                // highlighted until Enter, and the form opens again. A close with NONE ends the
                // loop.
                while (frm.ResDlg != CheckForm.Results.NONE)
                {
                    if (frm.ResDlg == CheckForm.Results.SHOW_ALL_ON_PLAN)
                    {
                        ShowErrorObjects();
                    }
                    if (frm.ResDlg == CheckForm.Results.SHOW_ON_PLAN)
                    {
                        ShowErrorObjectSwitch();
                    }
                    // If the project is gone after a plan action, the loop stops without reopening
                    // the form.
                    if (CaeApplication.CurProject == null)
                    {
                        break;
                    }

                    frm.ShowDialog();
                    CheckSettings.Save(_checkList);
                }
                ClearService();
                frm.Close();
            }
            finally
            {
                // Runs even when an exception escapes, so a failed run does not block later calls.
                this._checksStarted = false;
            }
        }

        /// <summary>
        /// Has no re-entry guard and no form, and does not save settings or clear the checks. It
        /// still resets the list and both selections to null when done.
        /// </summary>
        public void DoCheckSilent(AcadNet net, List<CaeBaseCheck> checks)
        {
            _checkList = checks;
            try
            {
                InitializeChecks(_checkList, net);
                foreach (CaeBaseCheck check in _checkList)
                {
                    try
                    {
                        check.DoCheck();
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Log(ex, check.NameOfCheck);
                    }
                }

            }
            finally
            {
                _checkList = null;
                _selected = null;
                _selectedErrorObj = null;
            }

        }

        /// <summary>
        /// Expects _checkList to be non-null; both ClearChecks and ClearArrays are called on each
        /// top-level check before the state is dropped.
        /// </summary>
        private void ClearService()
        {
            foreach (var check in _checkList)
            {
                check.ClearChecks();
                check.ClearArrays();
            }

            _checkList = null;
            _selected = null;
            _selectedErrorObj = null;
        }

        /// <summary>
        /// Highlights the live error objects of every error in the selected check, but zooms only
        /// to those on the current paper that resolve to a non-null ObjectId. Example: five live
        /// ids, three on this paper, one of them unresolved, gives a zoom to two and a highlight of
        /// five. It then waits for Enter, and removes the highlight only if a project is still
        /// open.
        /// </summary>
        private void ShowErrorObjects()
        {
            if (_selected != null)
            {
                List<GlobalId> highlightList = new List<GlobalId>();
                List<ObjectId> zoomList = new List<ObjectId>();
                foreach (CaeCheckErrorObj error in _selected.ErrorList)
                {
                    highlightList.AddRange(error.ErrorObject.Where((obj) => { return obj.IsObjectAlive; }).Select(obj => obj.AcId));
                }

                int ps = AcadServices.Database.getCurrentPaperId();
                //убираем из GlobalId'шников те, что не находятся в текущем листе плана - иначе zoom библиотеки acad делает неправильную работу...
                foreach (var id in highlightList)
                {
                    if (id.paperId == ps)
                    {
                        ObjectId objId = ArxService.getObjectIdByGlobalId(id);
                        if (!objId.IsNull)
                        {
                            zoomList.Add(objId);
                        }
                    }
                }


                CwColor color = CaeModule.SettingsService.GetColor(ColorTypes.RED_ERR_OBJS);
                // Falls back to red when the settings return the default colour.
                if (color == default(CwColor))
                {
                    color = CwColors.Red;
                }

                AcadServices.Selection.zoomObjects(zoomList.ToArray());

                AcadServices.HighlightService.hightlightObjects(highlightList.ToArray(), color);
            }

            if (CaeApplication.CurProject != null)
            {
                AcadServices.HighlightService.waitUserResponce("Для продолжения нажмите <Enter>");
                AcadServices.HighlightService.unhightlightAll();
            }
            else
            {
                AcadServices.HighlightService.waitUserResponce("Для продолжения нажмите <Enter>");
            }
        }

        /// <summary>
        /// Passes every object of the selected error item to the show-on-plan service, including
        /// ones that are no longer alive. It does nothing if no item is selected or the item has no
        /// objects.
        /// </summary>
        private void ShowErrorObjectSwitch()
        {
            if (_selectedErrorObj == null)
                return;

            List<GlobalId> acObjectGlobalIds = new List<GlobalId>();
            acObjectGlobalIds.AddRange(_selectedErrorObj.ErrorObject.Select(obj => obj.AcId));
            if (acObjectGlobalIds.Count == 0)
                return;

            CaeModule.ShowOnPlanService.ShowObjects(acObjectGlobalIds);
        }

        /// <summary>
        /// An empty list returns at once. Only the first check gets SetNet and creates the
        /// accumulator; a null accumulator is passed on uninitialised.
        /// </summary>
        private void InitializeChecks(List<CaeBaseCheck> checkList, AcadNet net)
        {
            if (checkList.Count == 0) return;
            CaeDataAccumulator acc = checkList[0].CreateDataAccumalator();
            checkList[0].SetNet(net);
            if (acc != null)
            {
                acc.InitDataAccumulator(net);
            }
            // Settings are loaded before SetStartData and Initialize run.
            CheckSettings.Load(checkList);
            foreach (CaeBaseCheck check in checkList)
            {
                //Инициализируем проверку и передаем ей AcadNet:
                check.SetStartData(net, acc);
                InitDaInChecks(check, net, acc);
            }
            // Initialize is called only on the top-level checks of _checkList, which both callers
            // have just set to the list passed in.
            foreach (CaeBaseCheck check in _checkList)
            {
                check.Initialize();
            }
        }

        /// <summary>
        /// Walks Children depth-first, giving each nested CaeBaseCheck the same net and
        /// accumulator. A child that is not a CaeBaseCheck is skipped along with its whole subtree.
        /// </summary>
        private void InitDaInChecks(ItemComposite rootCheck, AcadNet net, CaeDataAccumulator da)
        {
            foreach (ItemComposite item in rootCheck.Children)
            {
                CaeBaseCheck check = item as CaeBaseCheck;
                if (check != null)
                {
                    check.SetStartData(net, da);
                    InitDaInChecks(check, net, da);
                }
            }
        }
    }
}
