/*
 * Lists the priority buckets that IRevitUpdater.GetChangePriority reports. They run from grids and
 * levels, through structure, MEP and rooms, to views, details and annotations.
 */
namespace Galmeria.RBim.RPlatform.General {

    public enum RevitChangePriority {
        /// <summary>
        /// The members carry no explicit values, so they are numbered from 0 in this order.
        /// </summary>
        GridsLevelsReferencePlanes, 
        Masses,
        FloorsRoofsStructuralWalls,
        Structure,
        InteriorWalls,
        DoorsOpeningsWindows,
        MEPFixtures,
        RoomsSpacesZones,
        MEPCalculations,
        FreeStandingComponents,
        Connections,
        Rebar,
        MEPAccessoriesFittingsSegmentsWires,
        MEPSystems,
        Views,
        DetailComponents,
        Annotations
    }
}
