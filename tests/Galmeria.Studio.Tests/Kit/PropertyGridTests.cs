/*
 * Builds a MergeTypeDescriptor over two Valve objects and reads its property descriptors. Names,
 * display texts and categories come from the Property attributes, and a property marked not
 * editable in a group is left out. A value shared by all items is shown as it is, while differing
 * values read as a placeholder and set IsDifferent. SetValue writes to every item, and a property
 * is read-only when either the property or the grid's flag says so.
 */
using System.ComponentModel;
using System.Linq;
using Galmeria.Reflection;
using Galmeria.Studio.PropertyGrid.Merge;
using Xunit;

namespace Galmeria.Studio.Tests.Kit
{
    /// <summary>
    /// The grid's WPF view models (PropertyViewModel, PropertyGridViewModel, EditorManager) hold
    /// PresentationCore/PresentationFramework fields, which Mono cannot load; these tests go through
    /// the descriptor the grid loads for a selection of several items (PropertyGridView.SelectObjects).
    /// </summary>
    public class PropertyGridTests
    {
        /// <summary>
        /// Sample item: Diameter defaults to 50 so two new valves share it, Pressure differs per
        /// valve where set, Mark is excluded from group editing and Number is read-only.
        /// </summary>
        public class Valve
        {
            [Property(Text = "Диаметр, мм", Category = "1. Размеры")]
            public double Diameter { get; set; } = 50;

            [Property(Text = "Давление, МПа", Category = "2. Работа")]
            public double Pressure { get; set; }

            [Property(Text = "Марка", IsEditableInGroup = false)]
            public string Mark { get; set; }

            [Property(Text = "Инвентарный номер", ReadOnly = true)]
            public string Number { get; set; }
        }

        public PropertyGridTests()
        {
            Galmeria.Studio.Tests.Base.StudioPlatform.EnsureRegistered();
        }

        /// <summary>
        /// Single throws if the name is missing or repeated, so each lookup also asserts that the
        /// property appears exactly once.
        /// </summary>
        private static PropertyDescriptor Find(ICustomTypeDescriptor grid, string name) =>
            grid.GetProperties().Cast<PropertyDescriptor>().Single(p => p.Name == name);

        [Fact]
        public void PropertyGrid_ShowsTheSharedPropertiesOfSeveralItemsAndWritesAValueToAll()
        {
            var first = new Valve { Pressure = 1.6 };
            var second = new Valve { Pressure = 2.5 };
            // The second argument is the grid's read-only flag, false here; the last test shows
            // that true makes every property read-only.
            var grid = new MergeTypeDescriptor(new object[] { first, second }, false);

            // A property not editable in a group is left out.
            Assert.Equal(new[] { "Diameter", "Number", "Pressure" },
                grid.GetProperties().Cast<PropertyDescriptor>().Select(p => p.Name).OrderBy(n => n));
            var diameter = (MergePropertyDescriptor)Find(grid, "Diameter");
            Assert.Equal("Диаметр, мм", diameter.DisplayName);
            Assert.Equal("1. Размеры", diameter.Category);
            Assert.Equal(50.0, diameter.GetValue(grid.GetPropertyOwner(diameter)));
            var pressure = (MergePropertyDescriptor)Find(grid, "Pressure");
            // The pressures 1.6 and 2.5 differ, so the merged value is the placeholder text rather
            // than either number.
            Assert.Equal("*Различные*", pressure.GetValue(grid.GetPropertyOwner(pressure)));
            Assert.True(pressure.IsDifferent);

            // Writing through the merged descriptor sets 4.0 on both valves, after which their
            // values agree and IsDifferent clears.
            pressure.SetValue(grid.GetPropertyOwner(pressure), 4.0);

            Assert.Equal(4.0, first.Pressure);
            Assert.Equal(4.0, second.Pressure);
            Assert.Equal(4.0, pressure.GetValue(grid.GetPropertyOwner(pressure)));
            Assert.False(pressure.IsDifferent);
        }

        [Fact]
        public void PropertyGrid_ReadOnlyGridOrPropertyIsNotEditable()
        {
            var items = new object[] { new Valve(), new Valve() };

            Assert.True(Find(new MergeTypeDescriptor(items, false), "Number").IsReadOnly);
            Assert.False(Find(new MergeTypeDescriptor(items, false), "Diameter").IsReadOnly);
            Assert.True(Find(new MergeTypeDescriptor(items, true), "Diameter").IsReadOnly);
        }
    }
}
