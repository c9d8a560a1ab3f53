/*
 * Shows a manager's checks in a tree, runs them, and lists the errors of the selected check in a
 * grid bound to a private data object. Selecting a check tells the manager which check is selected
 * and shows the repair button for checks that can repair themselves. Selecting an error forwards
 * that error to the manager. The show-on-plan buttons set ResDlg and hide the window, so the
 * caller can read the result and show the window again. Closing the window stores the
 * automatic-run setting and resets ResDlg. SetManager has to be called before checks run or items
 * are selected.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE
{
    /// <summary>
    /// Логика взаимодействия для CheckForm.xaml
    /// </summary>
    public partial class CheckForm
    {
        /// <summary>
        /// Acts as the DataContext; PropertyChanged keeps the bindings on SelectedError and
        /// IsShowOnPlan current, and the observable ErrorObjs shows each Clear and Add in the grid.
        /// </summary>
        private class CheckFormData : INotifyPropertyChanged
        {
            public CheckFormData()
            {
                ErrorObjs = new ObservableCollection<CaeCheckErrorObj>();
            }
            public event PropertyChangedEventHandler PropertyChanged = null;
            public ObservableCollection<CaeCheckErrorObj> ErrorObjs { get; private set; }

            private CaeCheckErrorObj _selectedError;
            public CaeCheckErrorObj SelectedError
            {
                get
                {
                    return _selectedError;
                }
                set
                {
                    this._selectedError = value;
                    OnPropertyChanged("SelectedError");
                }
            }
            private bool _isShowOnPlan;

            public bool IsShowOnPlan
            {
                get { return _isShowOnPlan; }
                set
                {
                    _isShowOnPlan = value;
                    OnPropertyChanged("IsShowOnPlan");
                }
            }

            private void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public enum Results
        {
            NONE = 1,
            SHOW_ON_PLAN = 2,
            SHOW_ALL_ON_PLAN = 3
        }

        private ICheckMgr _manager;
        private CheckFormData Data { get; set; }
        Results _results = Results.NONE;
        private Visibility _visibilityRepairBtn = Visibility.Collapsed;
        public CheckForm()
        {
            InitializeComponent();
            // The checkbox starts from the stored setting and is written back in WindowClosed.
            _isAutomaticStart.IsChecked = CaeModule.SystemSettingsService.SystemSettings.IsAutomaticRunChecks;
            // Data and DataContext get the same instance, so code and bindings share one state.
            DataContext = Data = new CheckFormData();
        }

        public void ClearForm()
        {
            // Checks run only when the box is ticked; an indeterminate null state counts as
            // unticked.
            if (_isAutomaticStart.IsChecked != null)
            {
                if (_isAutomaticStart.IsChecked.Value)
                {
                    RunChecks();
                }
            }
        }
        public AcadNet CurNet { get; set; }

        public void SetManager(ICheckMgr manager)
        {
            _manager = manager;

            // The tree is cleared first, so calling SetManager again does not duplicate the roots.
            _treeControl.ClearTree();
            var checks = _manager.CheckList;
            foreach (CaeBaseCheck check in checks)
            {
                _treeControl.AddRoot(check);
            }
            _treeControl.ExpandAll();
        }

        public void ExpandAll()
        {
            _treeControl.ExpandAll();
        }

        private void CloseBtnClick(object sender, System.EventArgs e)
        {
            Close();
        }

        private void RunChecksClick(object sender, System.EventArgs e)
        {
            RunChecks();
        }

        private void RunChecks()
        {
            // Run and Close are disabled while StartChecking runs and are enabled again as soon as
            // it returns.
            _startChecking.IsEnabled = false;
            _closeBtn.IsEnabled = false;
            _manager.StartChecking();
            _startChecking.IsEnabled = true;
            _closeBtn.IsEnabled = true;
            UpdateView();
        }

        public Results ResDlg
        {
            get
            {
                return _results;
            }
            set
            {
                _results = value;
            }
        }
        private void TreeControlSelectedItemChanged(object sender, EventArgs e)
        {
            // With nothing selected, the manager keeps its previous selection.
            if (_treeControl.SelectedItems.Length == 0)
            {
                return;
            }
            // Only the first selected item is used; an item that is not a CaeBaseCheck reaches the
            // manager as null.
            _manager.CheckingSelected(_treeControl.SelectedItems[0] as CaeBaseCheck);
            _propertyGridControl.Select(_treeControl.SelectedItems[0]);
            if (_treeControl.SelectedItems[0] is IAutoRepairCheck)
            {
                VisibilityRepairBtn = Visibility.Visible;
            }
            else
            {
                VisibilityRepairBtn = Visibility.Collapsed;
            }
            UpdateView();
        }
        public Visibility VisibilityRepairBtn
        {
            get
            {
                return _visibilityRepairBtn;
            }
            set
            {
                _visibilityRepairBtn = value;
            }
        }

        private void DataGridSelectedItemChanged(object sender, EventArgs e)
        {
            // Can be null when the grid selection is cleared; the value is passed on as it is.
            var errObj = Data.SelectedError;
            _manager.CheckingSelectedObj(errObj);
        }

        public void UpdateView()
        {
            // Resetting ResDlg on each refresh keeps an earlier show-on-plan result from lasting
            // past a rebuild.
            ResDlg = Results.NONE;
            Data.ErrorObjs.Clear();
            _showAllOnPlanBtn.IsEnabled = false;
            if (_treeControl.SelectedItems.Length > 0)
            {
                _propertyGridControl.Select(_treeControl.SelectedItems[0]);
            }
            if (_manager.Selected != null)
            {
                if (_manager.Selected.ErrorList.Count != 0)
                {
                    foreach (CaeCheckErrorObj error in _manager.Selected.ErrorList)
                    {
                        Data.ErrorObjs.Add(error);
                    }
                }
                // Stays disabled, as set above, unless the manager reports error objects.
                if (_manager.IsExistErrorObj)
                {
                    _showAllOnPlanBtn.IsEnabled = true;
                }
            }
        }

        public bool IsShowOnPlan
        {
            get
            {
                return Data.IsShowOnPlan;
            }
            set
            {
                Data.IsShowOnPlan = value;
                if (!value)
                {
                    // Hidden keeps the button's layout space, while the two columns collapse
                    // fully.
                    _showAllOnPlanBtn.Visibility = Visibility.Hidden;
                    _planColumn.Visibility = Visibility.Collapsed;
                    _buttonsColumn.Visibility = Visibility.Collapsed;
                }
                else
                {
                    _showAllOnPlanBtn.Visibility = Visibility.Visible;
                    _planColumn.Visibility = Visibility.Visible;
                    _buttonsColumn.Visibility = Visibility.Visible;
                }
            }
        }
        private void ShowOnPlanBtnClick(object sender, EventArgs e)
        {
            // Three conditions must hold: an error is selected, its object is still alive, and
            // plan mode is on.
            if (Data.SelectedError == null)
            {
                return;
            }
            if (!Data.SelectedError.IsAliveObject)
            {
                return;
            }
            if (!Data.IsShowOnPlan)
            {
                return;
            }
            ResDlg = Results.SHOW_ON_PLAN;
            // Hide rather than Close keeps the window and ResDlg available to the caller.
            Hide();
        }

        private void ShowAllOnPlanBtnClick(object sender, EventArgs e)
        {
            ResDlg = Results.SHOW_ALL_ON_PLAN;
            Hide();
        }

        private void WindowClosed(object sender, EventArgs e)
        {
            CaeModule.SystemSettingsService.SystemSettings.IsAutomaticRunChecks = _isAutomaticStart.IsChecked != null && _isAutomaticStart.IsChecked.Value;
            // Off the CAD platform the setting is only changed in memory and not saved.
            if (CaeAddin.IsCadPlatform)
            {
                CaeModule.SystemSettingsService.Save();
            }
            // After closing, the caller always reads NONE.
            ResDlg = Results.NONE;
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        private void ShowPropPageBtnClick(object sender, RoutedEventArgs e)
        {
            // One error object opens the single-object property grid; several open the
            // multi-object grid; none does nothing.
            var objs = _manager.SelectedErrorObj.ErrorObject.ToArray();
            if (objs.Length == 1)
            {
                CaeModule.PropGrid.ShowPropertyGrid(objs[0]);
            }
            else if (objs.Length > 1)
            {
                CaeModule.PropGrid.ShowPropertyGridMultyObj(objs);
            }
        }

        private void AutoRepairBtnClick(object sender, RoutedEventArgs e)
        {
            // Repair acts on the first tree selection and is passed the selected error, which may
            // be null; the list is then rebuilt.
            var repairObj = _treeControl.SelectedItems[0] as IAutoRepairCheck;
            if (repairObj == null)
            {
                return;
            }
            repairObj.AutoRepair(Data.SelectedError);
            UpdateView();
        }
    }
}
