/*
 * Tests Studio's list control, its settings serializer and two undo contexts. The list tests share
 * ShowList, which puts items A, B and C on a shown form. They then swap or select items and check
 * both the bound collection and the inner ListView. The serializer tests write an object to a
 * temporary file, read it back and delete the file in finally, even when an assertion fails. The
 * undo theory runs one scenario against each context factory from UndoContexts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Core;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tests.Base;
using Galmeria.Studio.Tests.Forms;
using Galmeria.Studio.Tests.Shell;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using Unity;
using Galmeria.Studio.Tree;
using ListControl = Galmeria.Studio.Forms.ListControl;

namespace Galmeria.Studio.Tests
{
    public class StudioFormsTests
    {
        /// <summary>
        /// Adds A, B and C to root and binds the list to root.Children. The tests then read
        /// root.Children to see what list operations did to the collection.
        /// </summary>
        private static ListControl ShowList(Form form, ItemComposite root)
        {
            foreach (var text in new[] { "A", "B", "C" })
                root.Children.Add(new Item { Text = text, Name = text });
            var list = new ListControl { Dock = DockStyle.Fill };
            form.Controls.Add(list);
            form.Show();
            list.Items = root.Children;
            return list;
        }

        [Fact]
        public void ListControl_swaps_the_first_and_last_items()
        {
            StudioPlatform.EnsureRegistered();
            using (var form = new Form())
            {
                var root = new ItemComposite();
                var list = ShowList(form, root);

                // Indexes 0 and 2 are the first and last of three items, so A, B, C should become
                // C, B, A with B left in place.
                list.SwapItems(0, 2);

                Assert.Equal(new[] { "C", "B", "A" }, root.Children.Select(i => i.Text).ToArray());
            }
        }

        [Fact]
        public void ListControl_selecting_another_item_makes_it_the_selected_item()
        {
            StudioPlatform.EnsureRegistered();
            using (var form = new Form())
            {
                var root = new ItemComposite();
                var list = ShowList(form, root);
                var texts = new List<string>();
                // Like the new-file form, the handler reads the selected item's text.
                list.SelectedItemChanged += (s, e) => texts.Add(list.SelectedItem.Text);

                // Each assignment fires SelectedItemChanged once, so selecting A and then B
                // records "A", "B".
                list.SelectedItem = root.Children[0];
                list.SelectedItem = root.Children[1];

                Assert.Same(root.Children[1], list.SelectedItem);
                Assert.Equal(new[] { "A", "B" }, texts.ToArray());
                // Only B may stay selected in the ListView after moving from A to B.
                Assert.Equal(new[] { "B" }, list.ListView.SelectedItems.Cast<ListViewItem>().Select(i => i.Text).ToArray());

                // The user picks C in the list.
                list.ListView.Items[2].Selected = true;

                // Selecting a row in the ListView must update SelectedItem and fire the event once
                // more, adding "C".
                Assert.Same(root.Children[2], list.SelectedItem);
                Assert.Equal(new[] { "A", "B", "C" }, texts.ToArray());
            }
        }

        /// <summary>
        /// Values is a non-generic ArrayList. The test only needs serialization to get past it,
        /// since it compares only Scale after the round trip.
        /// </summary>
        public class SettingsWithList
        {
            [Serialize]
            public double Scale { get; set; }

            [Serialize]
            public ArrayList Values { get; set; }
        }

        [Fact]
        public void Serializer_saves_an_object_with_a_plain_IList_property()
        {
            string path = Path.GetTempFileName();
            try
            {
                var serializer = new Serializer<SettingsWithList>();
                serializer.Serialize(path, new SettingsWithList { Scale = 2.5, Values = new ArrayList { 1, 2 } });
                Assert.Equal(2.5, serializer.Deserialize(path).Scale);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Covers value types beyond plain numbers: decimal, DateTime, Guid and a nullable int.
        /// Each must read back equal to what was written.
        /// </summary>
        public class SettingsWithSimpleStructs
        {
            [Serialize]
            public decimal Price { get; set; }

            [Serialize]
            public DateTime Saved { get; set; }

            [Serialize]
            public Guid Id { get; set; }

            [Serialize]
            public int? Count { get; set; }
        }

        [Fact]
        public void Serializer_round_trips_decimal_DateTime_Guid_and_nullable_properties()
        {
            string path = Path.GetTempFileName();
            try
            {
                var saved = new SettingsWithSimpleStructs { Price = 12.5m, Saved = new DateTime(2020, 3, 4, 5, 6, 7), Id = Guid.NewGuid(), Count = 3 };
                var serializer = new Serializer<SettingsWithSimpleStructs>();
                serializer.Serialize(path, saved);
                var read = serializer.Deserialize(path);
                // Boxing both sides into object arrays lets one assertion compare all four values
                // element by element.
                Assert.Equal(new object[] { saved.Price, saved.Saved, saved.Id, saved.Count }, new object[] { read.Price, read.Saved, read.Id, read.Count });
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>Adds 100 to the counter; its inverse fails.</summary>
        public class AddWithFailingUndo : IUndoCommand
        {
            private readonly Counter _counter;

            public AddWithFailingUndo(Counter counter)
            {
                _counter = counter;
            }

            public string Name => "AddWithFailingUndo";
            public bool Do() { _counter.Value += 100; return true; }
            /// <summary>
            /// Undo runs the inverse command, which is always a new FailingCommand, so undoing this
            /// command throws InvalidOperationException after Do has added 100.
            /// </summary>
            public void Undo() => UndoCommand.Do();
            public void Redo() => Do();
            public IUndoCommand UndoCommand => new FailingCommand();
        }

        /// <summary>
        /// Every action routes through Do and throws, and UndoCommand returns the command itself.
        /// </summary>
        public class FailingCommand : IUndoCommand
        {
            public string Name => "Failing";
            public bool Do() => throw new InvalidOperationException("cannot undo");
            public void Undo() => Do();
            public void Redo() => Do();
            public IUndoCommand UndoCommand => this;
        }

        /// <summary>
        /// Supplies factories rather than instances, so each theory case builds its own context,
        /// both constructed with 10.
        /// </summary>
        public static IEnumerable<object[]> UndoContexts()
        {
            yield return new object[] { (Func<IUndoContext>)(() => new UndoContext(10)) };
            yield return new object[] { (Func<IUndoContext>)(() => new Galmeria.Studio.Solution.UndoContext(10)) };
        }

        [Theory]
        [MemberData(nameof(UndoContexts))]
        public void Undo_that_fails_midway_leaves_the_group_as_it_was(Func<IUndoContext> create)
        {
            StudioPlatform.EnsureRegistered();
            // The failure is reported as the Studio reports errors (kept, not shown).
            CwPlatform.Container.RegisterInstance<IExceptionLoggerForm>(StudioShell.Errors);
            var counter = new Counter();
            var context = create();
            // The first group commits +1. The second group holds +10, +100 and +1000, so the
            // counter reaches 1 + 10 + 100 + 1000 = 1111.
            context.Do(new AddCommand(counter, 1));
            context.Commit();
            context.Do(new AddCommand(counter, 10));
            context.Do(new AddWithFailingUndo(counter));
            context.Do(new AddCommand(counter, 1000));
            context.Commit();
            Assert.Equal(1111, counter.Value);

            // Undoing the second group reaches the failing inverse of the +100 command partway
            // through.
            context.Undo();

            // The counter must be back at 1111, so any reversal done before the failure must not
            // remain.
            Assert.Equal(1111, counter.Value);
            Assert.True(context.CanUndo);
            // The failed undo leaves the group undoable and creates nothing to redo.
            Assert.False(context.CanRedo);
        }
    }
}
