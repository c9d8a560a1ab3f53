/*
 * Takes an IlluminationRootItem of isolines to select from and exposes the item that was selected.
 */
using Galmeria.SCS.RoomServices;


namespace Galmeria.Electrica
{
    public interface ILegendColorService
    {
        IlluminationRootItem SelectIsolines(IlluminationRootItem lpmIsoLines);

        IlluminationRootItem SelectedIlluminationRootItem { get; }
    }
}
