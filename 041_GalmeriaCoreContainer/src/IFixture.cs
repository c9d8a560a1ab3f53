namespace Galmeria.Core.Container
{
    /// <summary>
    /// A [FixtureActivate] class that activates the fixture TFixture when Activated() is true.
    /// </summary>
    public interface IActivate<TFixture> : IActivate
    {
    }

    /// <summary>
    /// A registered class that is left out unless the fixture TFixture is active.
    /// </summary>
    public interface IRequire<TFixture>
    {
    }
}
