/*
 * Exposes the ids of Revit built-in categories as fixed RevitElementId values, so code that holds
 * only IBuiltInCategories can name a category without touching Autodesk.Revit.DB types. All but
 * one value is the integer of a BuiltInCategory member. Each value is made once per instance by a
 * getter-only auto-property initializer, so repeated reads of one instance return the same object.
 * No property reads a document: the ids depend only on the enum values compiled in, and the
 * properties may be read in any order.
 */
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General;

/// <summary>
/// Being sealed, it cannot be subclassed, and each new instance builds its own set of id objects
/// rather than sharing static ones.
/// </summary>
internal sealed class BuiltInCategories : IBuiltInCategories
{
    #region IBuiltInCategories Members

    /// <summary>
    /// The cast takes the enum member's integer value, and in Revit a built-in category's element
    /// id carries that same integer, so the wrapped id matches the category with that built-in
    /// value.
    /// </summary>
    public RevitElementId GenericModel { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_GenericModel);
    /// <summary>
    /// AnalyticSpaces and MepSpaces come from two separate enum members, so they are distinct ids
    /// and a test for one does not match the other.
    /// </summary>
    public RevitElementId AnalyticSpaces { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_AnalyticSpaces);
    public RevitElementId MepSpaces { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_MEPSpaces);

    /// <summary>
    /// LightingFixtures, LightingDevices and, further down, LightingFixtureSource each wrap a
    /// different member, and none of them includes another.
    /// </summary>
    public RevitElementId LightingFixtures { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_LightingFixtures);

    public RevitElementId LightingDevices { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_LightingDevices);

    public RevitElementId ElectricalCircuit { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_ElectricalCircuit);

    public RevitElementId ProjectInformation { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_ProjectInformation);

    public RevitElementId SpecialityEquipment { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_SpecialityEquipment);

    public RevitElementId DetailComponents { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_DetailComponents);

    public RevitElementId FireAlarmDevices { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_FireAlarmDevices);

    /// <summary>
    /// The property name is singular while the member is OST_ElectricalFixtures; the id is that
    /// member's value.
    /// </summary>
    public RevitElementId ElectricalFixture { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_ElectricalFixtures);

    public RevitElementId MechanicalEquipment { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_MechanicalEquipment);

    public RevitElementId ElectricalEquipment { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_ElectricalEquipment);

    public RevitElementId DuctTerminal { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_DuctTerminal);
    public RevitElementId SecurityDevices { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_SecurityDevices);
    public RevitElementId Materials { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Materials);

    public RevitElementId Topography { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Topography);

    public RevitElementId LightingFixtureSource { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_LightingFixtureSource);

    public RevitElementId Walls { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Walls);
    public RevitElementId Floors { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Floors);
    public RevitElementId Doors { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Doors);
    public RevitElementId Windows { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Windows);

    public RevitElementId StructuralColumns { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumns);

    /// <summary>
    /// Columns is separate from StructuralColumns above; each wraps its own member, so filtering by
    /// one leaves out elements of the other.
    /// </summary>
    public RevitElementId Columns { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Columns);
    public RevitElementId Roofs { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Roofs);
    public RevitElementId RoofSoffit { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_RoofSoffit);
    public RevitElementId SlabEdge { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_SlabEdge);
    public RevitElementId CurtaSystem { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_CurtaSystem);

    /// <summary>
    /// Unlike every other property here, CurtainSystems is built from a literal integer and not a
    /// BuiltInCategory member, so the compiler links it to no enum member and its value is whatever
    /// this literal is; it is a separate property from CurtaSystem just above.
    /// </summary>
    public RevitElementId CurtainSystems { get; } =
        new(-2000090);

    public RevitElementId CurtainWallPanels { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_CurtainWallPanels);

    public RevitElementId CurtainWallMullions { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_CurtainWallMullions);

    public RevitElementId StairsRailing { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_StairsRailing);
    public RevitElementId RailingTermination { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_RailingTermination);
    public RevitElementId RailingSupport { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_RailingSupport);
    public RevitElementId Ramps { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Ramps);
    public RevitElementId Stairs { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Stairs);

    public RevitElementId StructuralFraming { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming);

    public RevitElementId StructuralFoundation { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFoundation);

    /// <summary>
    /// The property and member names differ here, but the id is that of OST_Stiffener.
    /// </summary>
    public RevitElementId StructuralStiffener { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Stiffener);

    public RevitElementId StructConnections { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_StructConnections);

    /// <summary>
    /// From here the duct, pipe, cable tray and conduit categories each map one-to-one to a member;
    /// rigid and flex curves (DuctCurves versus FlexDuctCurves, PipeCurves versus FlexPipeCurves)
    /// are separate ids.
    /// </summary>
    public RevitElementId DuctCurves { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_DuctCurves);

    public RevitElementId DuctInsulations { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_DuctInsulations);

    public RevitElementId DuctLining { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_DuctLining);
    public RevitElementId DuctFitting { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_DuctFitting);
    public RevitElementId DuctAccessory { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_DuctAccessory);
    public RevitElementId FlexDuctCurves { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_FlexDuctCurves);
    public RevitElementId PipeCurves { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_PipeCurves);
    public RevitElementId PipeInsulations { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_PipeInsulations);
    public RevitElementId PipeFitting { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_PipeFitting);
    public RevitElementId PipeAccessory { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_PipeAccessory);

    public RevitElementId FlexPipeCurves { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_FlexPipeCurves);

    public RevitElementId CableTray { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_CableTray);

    public RevitElementId CableTrayFitting { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_CableTrayFitting);

    public RevitElementId Conduit { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Conduit);
    /// <summary>
    /// ConductFitting keeps its name as written but wraps OST_ConduitFitting, the fitting member
    /// that pairs with Conduit above.
    /// </summary>
    public RevitElementId ConductFitting { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_ConduitFitting);

    /// <summary>
    /// CommunicationDevices, DataDevices, NurseCallDevices and TelephoneDevices each wrap their own
    /// member, so a filter meant for all four must list all four ids.
    /// </summary>
    public RevitElementId CommunicationDevices { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_CommunicationDevices);

    public RevitElementId DataDevices { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_DataDevices);

    public RevitElementId NurseCallDevices { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_NurseCallDevices);

    public RevitElementId TelephoneDevices { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_TelephoneDevices);

    public RevitElementId PlumbingFixtures { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_PlumbingFixtures);

    public RevitElementId Sprinklers { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Sprinklers);
    public RevitElementId Planting { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Planting);
    public RevitElementId Parking { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Parking);
    public RevitElementId BuildingPad { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_BuildingPad);
    public RevitElementId Furniture { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Furniture);

    public RevitElementId FurnitureSystems { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_FurnitureSystems);

    /// <summary>
    /// Site is its own category id, distinct from Topography and BuildingPad defined earlier.
    /// </summary>
    public RevitElementId Site { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Site);
    public RevitElementId Entourage { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Entourage);
    public RevitElementId Mass { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Mass);
    public RevitElementId Casework { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Casework);

    public RevitElementId ReferenceLines { get; } =
        new((int)Autodesk.Revit.DB.BuiltInCategory.OST_ReferenceLines);

    /// <summary>
    /// A property added here without a matching IBuiltInCategories member can't be reached through
    /// that interface, since these members are its implementation.
    /// </summary>
    public RevitElementId Fascia { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Fascia);
    public RevitElementId Gutter { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Gutter);
    public RevitElementId Ceilings { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Ceilings);
    public RevitElementId Cornices { get; } = new((int)Autodesk.Revit.DB.BuiltInCategory.OST_Cornices);

    #endregion
}
