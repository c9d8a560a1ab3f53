/*
 * Tests Studio form helpers on small local types: a grid whose columns come from ColumnInfo
 * attributes and whose edits reach the row objects, its licence switch, OK/Cancel buttons whose
 * handler can veto closing, grouped undo and redo, a serializer limited to [Serialize] properties,
 * double parsing and import log colours. Forms are shown so clicks and edits pass through real
 * controls.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Galmeria.Reflection;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Core;
using Galmeria.Studio.Forms;
using Galmeria.Utils;

namespace Galmeria.Studio.Tests.Forms
{
    /// <summary>
    /// ColumnNumber, not declaration order, sets the column order; NotAColumn has no attribute, so
    /// the grid shows two columns.
    /// </summary>
    public class PointRow
    {
        [ColumnInfo(Name = "Y", ColumnNumber = 2)]
        public double Y { get; set; }

        [ColumnInfo(Name = "X", ColumnNumber = 1)]
        public int X { get; set; }

        public string NotAColumn { get; set; }
    }

    /// <summary>
    /// Only the [Serialize] properties are written; NotSaved comes back null.
    /// </summary>
    public class GridSettings
    {
        [Serialize]
        public double Scale { get; set; }

        [Serialize]
        public ImportExportErrorCode Code { get; set; }

        public string NotSaved { get; set; }
    }

    public class Counter
    {
        public int Value;
    }

    /// <summary>Adds Step to the counter; its UndoCommand subtracts it again.</summary>
    public class AddCommand : IUndoCommand
    {
        private readonly Counter _counter;
        private readonly int _step;

        public AddCommand(Counter counter, int step)
        {
            _counter = counter;
            _step = step;
        }

        public string Name => "Add";
        public bool Do() { _counter.Value += _step; return true; }
        /// <summary>
        /// Undo and UndoCommand both build the negated command: step 10 is undone by adding -10.
        /// </summary>
        public void Undo() => new AddCommand(_counter, -_step).Do();
        public void Redo() => Do();
        public IUndoCommand UndoCommand => new AddCommand(_counter, -_step);
    }

    public class LicenceStub : ILcm
    {
        /// <summary>
        /// Settable so the licence test can hand the grid an incomplete licence.
        /// </summary>
        public bool IsComplete { get; set; }
    }

    public class FormsTests
    {
        [Fact]
        public void DataGridObjects_shows_the_ColumnInfo_properties_in_column_order_and_writes_edits_back()
        {
            var rows = new List<PointRow> { new PointRow { X = 1, Y = 2.5 } };
            using (var form = new Form())
            {
                var grid = new DataGridObjects { Dock = DockStyle.Fill };
                form.Controls.Add(grid);
                form.Show();
                int changes = 0;
                // Subscribed before SetData, so the final count of 1 covers both loading and the
                // edit.
                grid.CollectionChanged += (s, e) => changes++;
                grid.SetData(typeof(PointRow), rows);

                var view = grid.DataGridView;
                Assert.Equal(2, view.ColumnCount);
                Assert.Equal("X", view.Columns[0].HeaderText);
                Assert.Equal("Y", view.Columns[1].HeaderText);
                // Cell values are text: X = 1 shows as the string 1.
                Assert.Equal("1", view[0, 0].Value);

                view.CurrentCell = view[0, 0];
                view.BeginEdit(true);
                view.EditingControl.Text = "7";
                // EndEdit commits the typed text, which reaches the row as the int 7.
                view.EndEdit();

                Assert.Equal(7, rows[0].X);
                Assert.Equal(1, changes);
            }
        }

        [Fact]
        public void DataGridObjects_is_full_version_without_a_host_licence_and_follows_it_otherwise()
        {
            try
            {
                // A null licence counts as full version; the static is reset in finally so other
                // tests see null again.
                DataGridObjects.Lcm = null;
                Assert.True(DataGridObjects.IsFv);
                DataGridObjects.Lcm = new LicenceStub { IsComplete = false };
                Assert.False(DataGridObjects.IsFv);
            }
            finally
            {
                DataGridObjects.Lcm = null;
            }
        }

        [Fact]
        public void Buttons_close_the_form_with_their_result_unless_a_handler_cancels()
        {
            using (var form = new Form())
            {
                var buttons = new Buttons { ButtonsFlags = ButtonsFlags.OK | ButtonsFlags.Cancel };
                form.Controls.Add(buttons);
                form.Show();
                bool veto = true;
                // The closure reads veto at each click, so the same handler first cancels, then
                // allows.
                buttons.OK += (s, e) => e.Cancel = veto;

                buttons.ButtonOK.PerformClick();
                Assert.True(form.Visible);
                // A cancelled click leaves the form open and IsClicked false.
                Assert.False(buttons.IsClicked);

                veto = false;
                buttons.ButtonOK.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.True(buttons.IsClicked);
            }
        }

        [Fact]
        public void UndoContext_undoes_and_redoes_the_last_committed_group_only()
        {
            var counter = new Counter();
            var context = new UndoContext(10);
            context.Do(new AddCommand(counter, 1));
            // Commit closes the group holding the +1; the +10 and +100 that follow share the next
            // group.
            context.Commit();
            context.Do(new AddCommand(counter, 10));
            context.Do(new AddCommand(counter, 100));
            Assert.Equal(111, counter.Value);

            // Undo takes back the whole last group: 111 - 100 - 10 = 1.
            context.Undo();
            Assert.Equal(1, counter.Value);
            Assert.True(context.CanRedo);

            context.Redo();
            Assert.Equal(111, counter.Value);
        }

        [Fact]
        public void Serializer_round_trips_only_the_marked_properties()
        {
            string path = Path.GetTempFileName();
            try
            {
                var serializer = new Serializer<GridSettings>();
                // NotSaved is set but unmarked, so the read copy must lack it.
                serializer.Serialize(path, new GridSettings { Scale = 1.25, Code = ImportExportErrorCode.Added, NotSaved = "x" });
                GridSettings read = serializer.Deserialize(path);
                Assert.Equal(1.25, read.Scale);
                Assert.Equal(ImportExportErrorCode.Added, read.Code);
                Assert.Null(read.NotSaved);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Theory]
        [InlineData("2.5")]
        [InlineData("2,5")]
        public void Converter_reads_a_double_with_either_decimal_separator(string text)
        {
            // Both the point and the comma give 2.5.
            Assert.Equal(2.5, Galmeria.Studio.Utils.Converter.ToDouble(text));
        }

        [Fact]
        public void Import_log_rows_are_coloured_by_their_outcome()
        {
            // Exist shows green, Error red, Ignored black.
            Assert.Equal(CwColors.Green, new ImportExportLogEntry(ImportExportErrorCode.Exist).RecordColor);
            Assert.Equal(CwColors.Red, new ImportExportLogEntry(ImportExportErrorCode.Error).RecordColor);
            Assert.Equal(CwColors.Black, new ImportExportLogEntry(ImportExportErrorCode.Ignored).RecordColor);
        }
    }
}
