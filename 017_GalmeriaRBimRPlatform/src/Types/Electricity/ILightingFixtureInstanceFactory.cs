using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Types.Electricity
{
    /// <summary>
    /// Wraps elements that are lighting fixtures.
    /// </summary>
    public interface ILightingFixtureInstanceFactory : ITypedRevitElementFactory<ILightingFixtureInstance>
    {
    }
}
