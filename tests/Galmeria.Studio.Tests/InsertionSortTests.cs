/*
 * Checks that the list extension InsertionSortOfDifferentTypes reorders boxed integers in a
 * List<object> into ascending order in place.
 */
using System.Collections.Generic;

namespace Galmeria.Studio.Tests
{
    public class InsertionSortTests
    {
        [Fact]
        public void InsertionSortOfDifferentTypes_sorts_value_type_items()
        {
            var list = new List<object> { 3, 1, 2 };

            list.InsertionSortOfDifferentTypes();

            Assert.Equal(new object[] { 1, 2, 3 }, list);
        }
    }
}
