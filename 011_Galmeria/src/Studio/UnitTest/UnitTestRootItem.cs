namespace Galmeria.Studio.UnitTest
{
    /// <summary>
    /// The root of the test tree: one UnitTestGroopItem per test class.
    /// </summary>
    public class UnitTestRootItem : UnitTestGroopItem
    {
        public UnitTestRootItem()
            : base(null, null)
        {
            Text = "Unit tests";
        }
    }
}
