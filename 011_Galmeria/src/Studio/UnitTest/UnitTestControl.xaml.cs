/*
 * Shows the unit test tree and runs tests from it. SetData takes the root, gives it the control's
 * Dispatcher, hooks every test's failure event and shows the root expanded. Run all does nothing
 * until SetData has been called. Run runs the selected test or group and Run all runs the whole
 * root. After a run, and on each selection change, the message box shows the messages of the
 * selected test.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.UnitTest
{
    /// <summary>
    /// The test runner: the test tree, Run (selected test or class) / Run all, and the messages of the selected test.
    /// </summary>
    public partial class UnitTestControl : UserControl
    {
        private UnitTestRootItem _root;

        public UnitTestControl()
        {
            InitializeComponent();
        }

        public void SetData(UnitTestRootItem root)
        {
            _root = root;
            _root.SetDispatcher(Dispatcher);
            foreach (var test in Tests(root))
            {
                // Unhooking first means that calling SetData again with the same tests doesn't add
                // the handler twice, which would log each failure twice.
                test.UnitTestFailed -= OnUnitTestFailed;
                test.UnitTestFailed += OnUnitTestFailed;
            }
            _treeControl.ClearTree();
            _treeControl.AddRoot(root);
            _treeControl.ExpandRoot();
        }

        /// <summary>A failure is kept as an error message of its test.</summary>
        internal static void OnUnitTestFailed(object sender, UnitTestFailedEventArgs e)
        {
            // With no exception, the message is just "Failed".
            var message = e.Exception != null ? e.Exception.ToString() : "Failed";
            e.UnitTest.UnitTestMessages.Add(new TestMessage(message, TestMessageType.Error));
        }

        private static UnitTestItem[] Tests(IItemComposite group)
        {
            // Finds tests at every depth: first the direct children, then, recursively, those
            // inside any nested composite.
            return group.Children.OfType<UnitTestItem>()
                .Concat(group.Children.OfType<IItemComposite>().SelectMany(Tests))
                .ToArray();
        }

        private void RunButtonClick(object sender, EventArgs e)
        {
            var selected = _treeControl.SelectedItem;
            if (selected is IUnitTestItem)
                ((IUnitTestItem)selected).RunUnitTest();
            else if (selected is UnitTestGroopItem)
                ((UnitTestGroopItem)selected).RunUnitTest();
            ShowMessages();
        }

        private void RunAllButtonClick(object sender, EventArgs e)
        {
            if (_root == null) return;
            _root.RunUnitTest();
            ShowMessages();
        }

        private void TreeControlSelectionChanged(object sender, EventArgs e)
        {
            ShowMessages();
        }

        private void ShowMessages()
        {
            var test = _treeControl.SelectedItem as IUnitTestItem;
            // When the selection isn't a test (for example a group, or nothing), the box is
            // emptied.
            _messageBox.Text = test != null ? test.TestMessage : string.Empty;
        }
    }
}
