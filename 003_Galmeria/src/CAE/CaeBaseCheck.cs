/*
 * Runs a tree of design checks and keeps their results. Each CaeBaseCheck node gets its net and
 * data accumulator through SetStartData. DoCheck then clears the node's counters and error list,
 * runs the node's own Check, recurses into child checks and sets the tree icon from the error
 * count. A node whose Check is the base implementation marks itself a category, and its result
 * counts then sum its children instead of its own fields. Checked state spreads down to all child
 * checks and up to the parent, and a static table shared by all nodes maps paper ids to short plan
 * names for error messages.
 */
using System;
using System.Collections.Generic; 
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Common.Nets;
using Galmeria.Studio.Tree;
using Galmeria.CAE.AutoTest;
using Galmeria.Studio.UnitTest;
using Galmeria.Reflection;

namespace Galmeria.CAE
{
    public class CaeBaseCheck: ItemComposite, ICheckable, IUnitTestItem
    {
        /// <summary>
        /// Static, so one project service is shared by every check; SetNet refreshes it and falls
        /// back to null when the lookup throws, in which case the paper table stays empty.
        /// </summary>
        static IProjectService _prjServ;

        /// <summary>
        /// Data accumulator handed in by SetStartData for derived checks to read during Check.
        /// </summary>
        protected CaeDataAccumulator _DA;

        private int _countErrorObject = 0;
        private int _countSuccObject=0;
        private int _errorCount = 0;
        /// <summary>
        /// Display name of a check until a derived constructor overwrites it.
        /// </summary>
        protected string _nameOfCheck = "Без названия";

        private bool _checkResult = true;
        /// <summary>
        /// Errors found by the last run; cleared at the start of DoCheck, RunUnitTest, Initialize
        /// and ClearChecks.
        /// </summary>
        private List<CaeCheckErrorObj> _errorList = new List<CaeCheckErrorObj>();
        /// <summary>
        /// Net under check; derived checks such as the trace check return without doing anything
        /// while it is null.
        /// </summary>
        protected AcadNet _acadNet;

        /// <summary>
        /// The base version supplies no accumulator; derived checks override it to return their
        /// own.
        /// </summary>
        public virtual CaeDataAccumulator CreateDataAccumalator()
        {
            return null;
        }
        
        /// <summary>
        /// Rebuilds the static paper-name table, so it affects every check, not only this one;
        /// clearing first drops names of papers no longer listed.
        /// </summary>
        internal void SetNet(AcadNet net)
        {
            try
            {
                _prjServ = AcadServices.Project;
            }
            catch
            {
                _prjServ = null;
            }
            _paperNameTable.Clear();
            InitPaperNameTable();
        }

        [PropertyAttribute(Text = "Описание проверки", Category = "Параметры", ReadOnly = true)]
        public string NameOfCheck
        {
            get { return _nameOfCheck; }
            set { _nameOfCheck = value; }
        }
        [PropertyAttribute(Text = "Кол-во не прошедших проверку объектов", Category = "Результаты", ReadOnly = true)]
        public int CountErrorObject
        {
            get
            {
                // A category node keeps no count of its own, so the value is summed over child
                // checks, recursing through nested categories.
                if (IsCategoryCheck)
                    return ChildrenCountErrorObject();

                return _countErrorObject;
            }
            set { _countErrorObject = value; }
        }

        [PropertyAttribute(Text = "Кол-во прошедших проверку объектов", Category = "Результаты", ReadOnly = true)]
        public int CountSuccObject
        {
            get {
                if (IsCategoryCheck)
                    return ChildrenCountSuccObject();

                return _countSuccObject;
            }
            set { _countSuccObject = value; }
        }

        /// <summary>
        /// Sums the children's getters, so a child that is itself a category contributes its own
        /// children's sum.
        /// </summary>
        private int ChildrenCountSuccObject()
        {
            var result = 0;
            foreach (var item in GetChildren<CaeBaseCheck>())
                result += item.CountSuccObject;

            return result;
        }

        private int ChildrenCountErrorObject()
        {
            var result = 0;
            foreach (var item in GetChildren<CaeBaseCheck>())
                result += item.CountErrorObject;

            return result;
        }

        [PropertyAttribute(Text = "Кол-во ошибок", Category = "Результаты", ReadOnly = true)]
        public int ErrorCount
        {
            get
            {
                if (IsCategoryCheck)
                    return ChildrenCountError();

                return _errorCount;
            }
            set { _errorCount = value; }
        }

        private int ChildrenCountError()
        {
            var result = 0;
            foreach (var item in GetChildren<CaeBaseCheck>())
                result += item.ErrorCount;

            return result;
        }

        /// <summary>
        /// Resets the icon of this node and of every descendant check to "not checked"; children
        /// that are not checks are left alone.
        /// </summary>
        internal void UpdateView()
        {
            Image = Images.NotChecked;
            
            foreach (var item in Children)
            {
                var child = item as CaeBaseCheck;
                if (child != null)
                    child.UpdateView();
            }
        }

        public CaeBaseCheck()
        {
            Image = Images.NotChecked;
        }

        internal bool CheckResult
        {
            get { return _checkResult; }
            set { _checkResult = value; }
        }

        /// <summary>
        /// Drops the net reference and errors throughout the subtree; the counters are kept until
        /// the next DoCheck.
        /// </summary>
        internal void ClearChecks()
        {
            _acadNet = null;
            _errorList.Clear();
            foreach (var item in Children)
            {
                var child = item as CaeBaseCheck;
                if (child != null)
                    child.ClearChecks();
            }
        }

        /// <summary>
        /// Prepares the subtree for a new run: clears errors, resets icons and strips any child
        /// that is not a CaeBaseCheck.
        /// </summary>
        internal void Initialize()
        {
            _errorList.Clear();
            Image = Images.NotChecked;
            List<IItem> itemsToRemove = new List<IItem>();

            foreach (var item in Children)
            {
                var child = item as CaeBaseCheck;
                if (child == null)
                    itemsToRemove.Add(item);
                else
                    child.Initialize();
            }
            // Removal happens after the loop because changing Children while enumerating it would
            // break the foreach.
            for (int i = 0; i < itemsToRemove.Count; i++)
                Children.Remove(itemsToRemove[i]);
        }

        /// <summary>
        /// Runs this node and its subtree. Counters are zeroed before the IsChecked test, so an
        /// unchecked node reports zero results rather than stale ones.
        /// </summary>
        internal void DoCheck()
        {
            CountErrorObject = 0;
            CountSuccObject = 0;
            ErrorCount = 0;
            ErrorList.Clear();
            // Resets the icons of the whole subtree; child checks that run below set their own
            // icons again.
            UpdateView();

            if (!IsChecked)
                return;
            // The node's own check runs before the children, so a base Check marks the node a
            // category before its counts are read.
            Check();
            DoChildrenCheck();
            // For a category node the setter stores the size of its own list, but the getter read
            // next returns the children's total, so the icon follows child errors.
            ErrorCount = ErrorList.Count;
            if (ErrorCount == 0)
                Image = Images.Good;
            else
            {
                Image = Images.fault;
                // Flags only the direct parent; when this run comes from the parent's
                // DoChildrenCheck, the parent sets its icon again from its own ErrorCount once all
                // children finish.
                var parentItem = Parent as CaeBaseCheck;
                if(parentItem != null)
                    parentItem.Image = Images.fault;
            }

        }

        /// <summary>
        /// Base behaviour for grouping nodes: it finds no errors and only marks the node a
        /// category; concrete checks override it to fill ErrorList and the counters.
        /// </summary>
        virtual protected void Check()
        {
            IsCategoryCheck = true;
        }

        /// <summary>
        /// An exception from one child is caught and dropped so the remaining siblings still run;
        /// that child keeps whatever counts and icon it had reached.
        /// </summary>
        private void DoChildrenCheck()
        {
            foreach (var item in Children)
            {
                var check = item as CaeBaseCheck;
                if (check == null)
                    continue;

                try
                {
                    check.DoCheck();
                }
                catch {}
            }
        }

        public List<CaeCheckErrorObj> ErrorList
        {
            get { return _errorList; }            
        }

        /// <summary>
        /// Set only by the base Check, so a node becomes a category the first time it runs without
        /// an override.
        /// </summary>
        public bool IsCategoryCheck {get; private set;}

        #region ICheckable Members
        bool _isCheked = true;

        bool _doChildrenCheck = true;

        public event EventHandler CheckedChanged;
        /// <summary>
        /// Setting the value spreads it down to every descendant check and reports it to the parent
        /// check.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _isCheked;
            }

            set
            {
                _isCheked = value;
                
                if (!value)
                    Image = Images.NotChecked;
                                
                // The parent is only flagged, through SetChecked or UncheckIfAllChildrenUnchecked,
                // which do not recurse, so a change here does not loop back down into this
                // subtree.
                var parentCheck = Parent as CaeBaseCheck;
                if (parentCheck != null)
                {
                    // Checking one child is enough to check the parent; unchecking it unchecks the
                    // parent only when no sibling is still checked.
                    if (value)
                        parentCheck.SetChecked();
                    else
                        parentCheck.UncheckIfAllChildrenUnchecked();
                }

                // Each child goes through this same setter, so the change reaches all descendants
                // and each of them also notifies this node.
                foreach (var item in Children)
                {
                    var check = item as CaeBaseCheck;
                    if (check != null)
                        check.IsChecked = _isCheked;
                }
                OnCheckedChanged();
            }
        }

        /// <summary>
        /// uncheck turns true as soon as any child check is still checked. Children checked,
        /// unchecked, unchecked leave the node checked; all three unchecked uncheck it. A node with
        /// no child checks is unchecked.
        /// </summary>
        private void UncheckIfAllChildrenUnchecked()
        {
            bool uncheck = false;
            foreach (var item in GetChildren<CaeBaseCheck>())
                uncheck = item.IsChecked ? true : uncheck;

            if (!uncheck)
                SetUnchecked();
        }

        protected bool CheckChildren
        {
            get {return _doChildrenCheck;}
            set {_doChildrenCheck = value; }
        }

        protected virtual void OnCheckedChanged()
        {
            if (CheckedChanged != null)
                CheckedChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sets the flag and raises the event without touching children or the parent, unlike the
        /// IsChecked setter.
        /// </summary>
        internal void SetChecked()
        {
            _isCheked = true;
            OnCheckedChanged();
        }

        /// <summary>
        /// Counterpart of SetChecked that also resets the icon.
        /// </summary>
        internal void SetUnchecked()
        {
            _isCheked = false;
            Image = Images.NotChecked;
            OnCheckedChanged();
        }
            #region AutoTest IUnitTestItem Members

        /// <summary>
        /// Any recorded error makes the unit test fail; for a category node this is the children's
        /// total.
        /// </summary>
        UnitTestStatusEnum IUnitTestItem.UnitTestStat
        {
            get 
            {
                if (ErrorCount == 0)
                    return UnitTestStatusEnum.Success;
                else
                    return UnitTestStatusEnum.Failed;
            }
        }

        /// <summary>
        /// Runs only this node's own Check on a cleared error list, without visiting children.
        /// </summary>
        void IUnitTestItem.RunUnitTest()
        {
            ErrorList.Clear();
            Check();
            ErrorCount = ErrorList.Count;
        }

        string IUnitTestItem.TestMessage
        {
            get
            {
                // Starts as null, so a node with no errors returns null rather than an empty
                // string; messages are joined by newlines.
                string message = null;
                foreach (var errObj in ErrorList)
                {
                    if (!string.IsNullOrEmpty(message))
                        message += "\n";
                    message += errObj.ErrorMsg;
                }
                return message;
            }
        }

        /// <summary>
        /// Always returns a new empty list; assigned values are discarded.
        /// </summary>
        public List<TestMessage> UnitTestMessages
        {
            get { return new List<TestMessage>(); }
            set { }
        }

        #endregion

        #endregion

        /// <summary>
        /// True when at least one error carries a drawing object, meaning there is something to
        /// show on a plan.
        /// </summary>
        internal bool IsErrorObjExistOnPlan
        {
            get
            {
                foreach (var errObj in ErrorList)
                {
                    if (errObj.ErrorObject.Count != 0)
                        return true;
                }
                return false;
            }
            

        }

        /// <summary>
        /// Shared by all checks; filled by InitPaperNameTable and read by GetPaperName.
        /// </summary>
        static readonly IDictionary<int, string> _paperNameTable = new Dictionary<int, string>();
        /// <summary>
        /// Falls back to the "unknown plan" text for a null object, a null id or an id whose paper
        /// is not in the table.
        /// </summary>
        internal static string GetPaperName(AcadObject obj)
        {
            var result = "неизвестный план";
            if (obj == null)
                return result;

            if (obj.AcId.IsNull)
                return result;

            // On a miss TryGetValue sets result to null, overwriting the default, hence the check
            // below.
            _paperNameTable.TryGetValue(obj.AcId.paperId, out result);

            if (result == null)
                result = "неизвестный план";

            return result;
        }

        /// <summary>
        /// Needs _prjServ from SetNet; a null service or a failed paper list leaves the table
        /// empty.
        /// </summary>
        private void InitPaperNameTable()
        {
            if (_prjServ == null)
                return;

            int[] collection;
            string[] paperNames;
            // Fills parallel arrays: paper ids and full paper names at matching indexes.
            ErrCode result = _prjServ.getPaperList(out collection, out paperNames);
            if (result != ErrCode.sOK)
                return;

            for (int i = 0; i < collection.Length; i++)
            {
                try
                {
                    // Keeps only the text after the last backslash, so "Plans\Level1" becomes
                    // "Level1"; a name without a backslash is kept whole because LastIndexOf gives
                    // -1. An entry that throws is skipped.
                    _paperNameTable[collection[i]] = (paperNames[i]).Substring(paperNames[i].LastIndexOf('\\') + 1);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Builds the message prefix naming one plan when both objects share a paper id, or both
        /// plans otherwise.
        /// </summary>
        protected string GetStartErrPath(AcadObject objFirst, AcadObject objSecond)
        {
            if (objFirst.AcId.paperId == objSecond.AcId.paperId)
                return string.Format("Ошибка на '{0}' : ", GetPaperName(objFirst));

            return string.Format("Ошибка на '{0}' и на '{1}' : ", GetPaperName(objFirst), GetPaperName(objSecond));
        }

        protected GlobalId[] GetDevices(int deviceType)
        {
            return AcadServices.Bank.getBankColl(deviceType);
        }

        /// <summary>
        /// добавить дочернюю проверку (пишется в основном для всяких категорий проверок, если нужно группировать результаты проверки
        /// по принципу основной проверки, для того чтобы не было в каждой основной 20 строчек добавить дочерную проверку) 
        /// </summary>
        /// <param name="childCheck"></param>
        protected void AddChildCheck(CaeBaseCheck childCheck)
        {
            Children.Add(childCheck);            
        }

        /// <summary>
        /// Empty hook for derived checks to release their working collections.
        /// </summary>
        internal virtual void ClearArrays()
        { }

        /// <summary>
        /// Supplies the net and accumulator that Check reads; without a net the trace check does
        /// nothing.
        /// </summary>
        internal void SetStartData(AcadNet net, CaeDataAccumulator da)
        {
            _DA = da;
            _acadNet = net;
        }
    }
}
