namespace Galmeria.RBim.RPlatform.Analysis
{
    /// <summary>
    /// Display settings of an analysis display style.
    /// </summary>
    public interface IAnalysisDisplaySettings
    {
    }
}
