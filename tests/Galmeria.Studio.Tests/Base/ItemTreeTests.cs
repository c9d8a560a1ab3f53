/*
 * Tests of the property-grid descriptor, the item tree and the context-menu items.
 * ObjectTypeDescriptor turns the attributed members of an object into PropertyDescriptors,
 * including members of a sub-object and members shown only while a filter matches. Values are read
 * and written through the owner that GetPropertyOwner returns for each descriptor, and
 * GetProperties is called again after a change so that a filter sees the new values.
 */
using System.ComponentModel;
using System.Linq;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;
using Xunit;

namespace Galmeria.Studio.Tests.Base
{
    public class ItemTreeTests
    {
        /// <summary>
        /// Its Speed, 1500 by default, is shown through Pump's Motor sub-property.
        /// </summary>
        public class Motor
        {
            [Property(Text = "Обороты", Category = "2. Привод")]
            public int Speed { get; set; } = 1500;
        }

        // Like the data-field attributes, a PropertyAttribute of its own kind.
        public class DataFieldAttribute : PropertyAttribute
        {
        }

        public class Pump
        {
            /// <summary>
            /// Power carries two PropertyAttribute-derived attributes, yet the grid lists it only
            /// once.
            /// </summary>
            [DataField(Text = "POWER")]
            [Property(Text = "Мощность, кВт", Category = "1. Характеристики")]
            public double Power { get; set; }

            [Property(Text = "Регулируемый", Category = "1. Характеристики")]
            public bool IsControlled { get; set; }

            /// <summary>
            /// Frequency is shown only while IsControlled holds True.
            /// </summary>
            [Property(Text = "Частота", Category = "1. Характеристики")]
            [DynamicPropertyFilter("IsControlled", "True", "Да")]
            public double Frequency { get; set; } = 50;

            [Property(Text = "Инвентарный номер", ReadOnly = true)]
            public string Number { get; set; } = "N-1";

            [SubProperty]
            public Motor Motor { get; } = new Motor();

            /// <summary>
            /// Without a Property attribute this member is left out of the grid.
            /// </summary>
            public string NotShown { get; set; }
        }

        public class Valve
        {
            [Property(Text = "Ход")]
            public int Stroke { get => 0; set => throw new System.ArgumentOutOfRangeException(nameof(value)); }
        }

        public ItemTreeTests()
        {
            // xUnit builds a new instance for each test, so registration runs before every test.
            StudioPlatform.EnsureRegistered();
        }

        /// <summary>
        /// Single throws unless exactly one descriptor has the name.
        /// </summary>
        private static PropertyDescriptor Find(PropertyDescriptorCollection properties, string name) =>
            properties.Cast<PropertyDescriptor>().Single(p => p.Name == name);

        [Fact]
        public void PropertyGrid_ShowsTheAttributedMembersWithTheirTextsAndValues()
        {
            var pump = new Pump { Power = 7.5 };
            var descriptor = new ObjectTypeDescriptor(pump);

            var properties = descriptor.GetProperties();

            // Frequency stays hidden while IsControlled is false.

            Assert.Equal(new[] { "IsControlled", "Motor.Speed", "Number", "Power" },
                properties.Cast<PropertyDescriptor>().Select(p => p.Name == "Speed" ? "Motor.Speed" : p.Name).OrderBy(n => n));
            var power = Find(properties, "Power");
            Assert.Equal("Мощность, кВт", power.DisplayName);
            Assert.Equal("1. Характеристики", power.Category);
            // The owner of Power is the pump itself.
            Assert.Equal(7.5, power.GetValue(descriptor.GetPropertyOwner(power)));
            Assert.True(Find(properties, "Number").IsReadOnly);
            // A sub-property is read from the object the member holds.
            var speed = Find(properties, "Speed");
            // The owner of Speed is the Motor instance, not the pump.
            Assert.Equal(1500, speed.GetValue(descriptor.GetPropertyOwner(speed)));
        }

        [Fact]
        public void PropertyGrid_SetValueWritesThroughAndTheFilterFollowsIt()
        {
            var pump = new Pump();
            var descriptor = new ObjectTypeDescriptor(pump);
            var controlled = Find(descriptor.GetProperties(), "IsControlled");

            controlled.SetValue(descriptor.GetPropertyOwner(controlled), true);

            Assert.True(pump.IsControlled);
            // A fresh GetProperties call re-evaluates the filter, so Frequency now appears.
            Assert.Contains(descriptor.GetProperties().Cast<PropertyDescriptor>(), p => p.Name == "Frequency");
        }

        [Fact]
        public void PropertyGrid_SetValueLetsTheSettersErrorReachTheGrid()
        {
            var descriptor = new ObjectTypeDescriptor(new Valve());
            var stroke = Find(descriptor.GetProperties(), "Stroke");

            // The setter's exception must reach the caller rather than be swallowed.
            Assert.ThrowsAny<System.Exception>(() => stroke.SetValue(descriptor.GetPropertyOwner(stroke), 5));
        }

        [Fact]
        public void ItemComposite_AddingSetsParentAndCopyIsDeep()
        {
            var root = new ItemComposite { Text = "root" };
            var child = new ItemComposite { Text = "child" };
            root.Children.Add(child);
            child.Children.Add(new Item { Text = "leaf" });

            var copy = (ItemComposite)root.Copy();

            Assert.Same(root, child.Parent);
            // The full path joins the texts of the ancestors with a backslash.
            Assert.Equal("root\\child", child.FullPathText);
            var copiedChild = copy.GetChild<ItemComposite>();
            Assert.NotSame(child, copiedChild);
            // The copied child points at the copy, not at the original root.
            Assert.Same(copy, copiedChild.Parent);
            Assert.Equal("leaf", copiedChild.Children.Single().Text);
        }

        [Fact]
        public void ContextMenuCommandItem_AddDropDownItemGivesADropDownEntry()
        {
            var menu = new ContextMenuCommandItem();

            // Each add method sets the command type for the kind of entry it makes.
            Assert.Equal(ContextMenuCommandItemType.DropDownItem, menu.AddDropDownItem("sub").CommandType);
            Assert.Equal(ContextMenuCommandItemType.MenuItem, menu.AddMenuItem("open").CommandType);
        }
    }
}
