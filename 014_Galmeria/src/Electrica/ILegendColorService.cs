using Galmeria.SCS;


namespace Galmeria.Electrica
{
    public interface ILegendColorService
    {
        IlluminationRootItem SelectIsolines(IlluminationRootItem lpmIsoLines);

        IlluminationRootItem SelectedIlluminationRootItem { get; }
    }
}
