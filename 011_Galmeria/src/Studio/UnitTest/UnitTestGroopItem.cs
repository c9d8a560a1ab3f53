/*
 * A tree node that runs the tests under it and keeps a summary state for them. RunUnitTest runs
 * each child test or nested group and then calls UpdateUnitTestState. That method recomputes the
 * state from the children and climbs to each ancestor group, so the whole chain is current after a
 * run. GetDispatcher searches up through parent groups, so a dispatcher set on the root serves
 * every group below it. The state chooses the node's image, and BuildUnitTestResultReport flattens
 * the tests into a list of records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Galmeria.Platform;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.UnitTest
{
    /// <summary>
    /// One [CwTestClass]: its instance (TargetObj) and its tests (UnitTestItem children). Its state sums up its children's.
    /// </summary>
    public class UnitTestGroopItem : ItemComposite
    {
        private Dispatcher _dispatcher;

        public UnitTestGroopItem(object targetObj, Type targetClass)
        {
            TargetObj = targetObj;
            TargetClass = targetClass;
            // A new group is Unknown until a run or a child's update changes it.
            UnitTestStat = UnitTestStatusEnum.Unknown;
        }

        public object TargetObj { get; private set; }

        public Type TargetClass { get; private set; }

        public CwTestClassAttribute TypeAttr { get; set; }

        public UnitTestStatusEnum UnitTestStat { get; private set; }

        /// <summary>The dispatcher [CwDispatcherInvoke] tests run on: this group's, else its parent group's.</summary>
        public Dispatcher GetDispatcher()
        {
            if (_dispatcher != null) return _dispatcher;
            var parent = Parent as UnitTestGroopItem;
            // Null when no group up the chain has a dispatcher.
            return parent != null ? parent.GetDispatcher() : null;
        }

        public void SetDispatcher(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void RunUnitTest()
        {
            // Loops over a copy, so a test that changes Children while it runs doesn't break the
            // enumeration.
            foreach (var child in Children.ToList())
            {
                var test = child as IUnitTestItem;
                if (test != null)
                    test.RunUnitTest();
                else if (child is UnitTestGroopItem)
                    ((UnitTestGroopItem)child).RunUnitTest();
            }
            UpdateUnitTestState();
        }

        /// <summary>
        /// Failed if any child failed; Succeed once every child that was not ignored succeeded; Ignored if all were
        /// ignored; else Unknown. The parent group is updated in turn.
        /// </summary>
        public void UpdateUnitTestState()
        {
            // A child that is neither a test nor a group counts as Unknown. Examples: Succeed and
            // Ignored give Succeed; two Ignored give Ignored; Succeed and Unknown give Unknown;
            // any Failed gives Failed. A group with no children is Unknown.
            var states = Children.Select(ChildState).ToList();
            if (states.Contains(UnitTestStatusEnum.Failed))
                UnitTestStat = UnitTestStatusEnum.Failed;
            else if (states.Count > 0 && states.All(s => s == UnitTestStatusEnum.Ignored))
                UnitTestStat = UnitTestStatusEnum.Ignored;
            else if (states.Count > 0 && states.All(s => s == UnitTestStatusEnum.Succeed || s == UnitTestStatusEnum.Ignored))
                UnitTestStat = UnitTestStatusEnum.Succeed;
            else
                UnitTestStat = UnitTestStatusEnum.Unknown;
            // Image follows UnitTestStat, so the tree is told the image may have changed.
            OnImageChanged();
            var parent = Parent as UnitTestGroopItem;
            // Each ancestor recomputes its state from all of its own children, up to the root.
            if (parent != null) parent.UpdateUnitTestState();
        }

        private static UnitTestStatusEnum ChildState(IItem child)
        {
            var test = child as IUnitTestItem;
            if (test != null) return test.UnitTestStat;
            var group = child as UnitTestGroopItem;
            return group != null ? group.UnitTestStat : UnitTestStatusEnum.Unknown;
        }

        /// <summary>One record per test, groups walked depth first.</summary>
        public void BuildUnitTestResultReport(List<UnitTestResultRecord> report)
        {
            foreach (var child in Children)
            {
                var test = child as IUnitTestItem;
                if (test != null)
                    report.Add(new UnitTestResultRecord(test));
                else if (child is UnitTestGroopItem)
                    ((UnitTestGroopItem)child).BuildUnitTestResultReport(report);
            }
        }

        public override Enum Image
        {
            get
            {
                if (UnitTestStat == UnitTestStatusEnum.Succeed)
                    return Images.Test3;
                if (UnitTestStat == UnitTestStatusEnum.Failed)
                    return Images.TestFailed;
                if (UnitTestStat == UnitTestStatusEnum.Ignored)
                    return Images.TestIgnored;
                // An Unknown state shows the plain test image.
                return Images.Test;
            }
        }
    }
}
