using System.IO;
using System.Linq;
using Galmeria.Data;
using Galmeria.Studio.Tests.Data;

namespace Galmeria.Studio.Tests
{
    public class DataFilterAndLazyPropertyTests
    {
        [Fact]
        public void A_filter_with_a_condition_without_value_selects_by_its_other_conditions_each_time_it_is_used()
        {
            TestCatalog.Register();
            var path = TestCatalog.NewFile();
            try
            {
                var dataSource = AddIn.DataModel.CreateDataSource(TestCatalog.Assembly);
                dataSource.Create(path);
                var cables = dataSource.DataTypedSources[typeof(TestCable)];
                dataSource.SaveObject(new TestCable { Mark = "ПВ1 1,5", Section = 1.5, Cores = 1 }, cables.AddNewDataObject().Id);
                dataSource.SaveObject(new TestCable { Mark = "ВВГ 3х4", Section = 4, Cores = 3 }, cables.AddNewDataObject().Id);
                dataSource.AcceptChanges();

                var and = new DataFilterCompositAnd();
                // A condition with a null value is ignored, so only Section > 2 selects.
                and.Add("Mark", null);
                and.Add("Section", 2.0, DataFilterType.MoreThan);
                Assert.Equal("ВВГ 3х4", dataSource.Select<TestCable>(and).Single().Mark);
                // Selecting again with the same filter must give the same row, so the first use
                // must not change the filter.
                Assert.Equal("ВВГ 3х4", dataSource.Select<TestCable>(and).Single().Mark);

                var or = new DataFilterCompositOr();
                // The null condition is ignored in an OR too, not taken as matching everything.
                // Only Cores = 1 selects, not both cables.
                or.Add("Mark", null);
                or.Add("Cores", 1);
                Assert.Equal("ПВ1 1,5", dataSource.Select<TestCable>(or).Single().Mark);
                dataSource.Close();
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Every instance has hash code 7, so values stored by hash code alone would collide across
        /// owners.
        /// </summary>
        private class SameHashOwner
        {
            public override int GetHashCode()
            {
                return 7;
            }
        }

        [Fact]
        public void A_lazy_property_keeps_the_value_set_on_each_owner_even_when_their_hash_codes_are_equal()
        {
            var property = new DbLazyLoadProperty<string>("Image", null);
            var first = new SameHashOwner();
            var second = new SameHashOwner();

            property.SetValue(first, "первое");
            property.SetValue(second, "второе");

            Assert.Equal("первое", property.GetValue(first));
            Assert.Equal("второе", property.GetValue(second));
        }
    }
}
