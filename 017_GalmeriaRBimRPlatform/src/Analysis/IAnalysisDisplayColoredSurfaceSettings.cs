namespace Galmeria.RBim.RPlatform.Analysis
{
    /// <summary>
    /// Shows analysis results as coloured surfaces.
    /// </summary>
    public interface IAnalysisDisplayColoredSurfaceSettings : IAnalysisDisplaySettings
    {
    }
}
