/*
 * Maps Revit BuiltInCategory members to RevitElementId values exposed through IBuiltInCategories,
 * so platform code can name categories without touching the Revit enum. Every property follows one
 * pattern: its initializer casts a BuiltInCategory member to int and wraps the result once, when
 * an instance is built. The properties are getter-only, so the ids cannot change afterward. The
 * class holds no other state and declares no methods.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class BuiltInCategories : IBuiltInCategories
    {
        /// <summary>
        /// The (int) cast yields the enum's underlying value. That is the integer Revit uses as the
        /// ElementId of that built-in category, so this id matches Category.Id.IntegerValue for
        /// electrical circuits in a document.
        /// </summary>
        public RevitElementId ElectricalCircuit { get; } =
            new RevitElementId((int) BuiltInCategory.OST_ElectricalCircuit);

        public RevitElementId GenericModel { get; } =
            new RevitElementId((int) BuiltInCategory.OST_GenericModel);

        /// <summary>
        /// Wraps the plural enum member OST_ElectricalFixtures; only the property name is singular.
        /// </summary>
        public RevitElementId ElectricalFixture { get; } =
            new RevitElementId((int) BuiltInCategory.OST_ElectricalFixtures);


        /// <summary>
        /// This is the project information category, which holds the one project-wide information
        /// element of a document.
        /// </summary>
        public RevitElementId ProjectInformation { get; } =
            new RevitElementId((int) BuiltInCategory.OST_ProjectInformation);

        public RevitElementId SpecialityEquipment { get; } =
            new RevitElementId((int) BuiltInCategory.OST_SpecialityEquipment);

        public RevitElementId DetailComponents { get; } =
            new RevitElementId((int) BuiltInCategory.OST_DetailComponents);

        public RevitElementId FireAlarmDevices { get; } =
            new RevitElementId((int) BuiltInCategory.OST_FireAlarmDevices);

        public RevitElementId MechanicalEquipment { get; } =
            new RevitElementId((int) BuiltInCategory.OST_MechanicalEquipment);

        public RevitElementId ElectricalEquipment { get; } =
            new RevitElementId((int) BuiltInCategory.OST_ElectricalEquipment);

        public RevitElementId DuctTerminal { get; } =
            new RevitElementId((int) BuiltInCategory.OST_DuctTerminal);

        public RevitElementId SecurityDevices { get; } =
            new RevitElementId((int) BuiltInCategory.OST_SecurityDevices);

        /// <summary>
        /// Materials is a category of material elements rather than of placed model elements.
        /// </summary>
        public RevitElementId Materials { get; } = new RevitElementId((int) BuiltInCategory.OST_Materials);

        public RevitElementId Topography { get; } = new RevitElementId((int) BuiltInCategory.OST_Topography);

        /// <summary>
        /// LightingFixtureSource and LightingFixtures further down wrap different enum members, so
        /// their ids differ and a check against one does not match the other.
        /// </summary>
        public RevitElementId LightingFixtureSource { get; } =
            new RevitElementId((int) BuiltInCategory.OST_LightingFixtureSource);

        public RevitElementId Walls { get; } = new RevitElementId((int) BuiltInCategory.OST_Walls);
        public RevitElementId Floors { get; } = new RevitElementId((int) BuiltInCategory.OST_Floors);
        public RevitElementId Doors { get; } = new RevitElementId((int) BuiltInCategory.OST_Doors);
        public RevitElementId Windows { get; } = new RevitElementId((int) BuiltInCategory.OST_Windows);

        /// <summary>
        /// StructuralColumns and Columns below are two distinct categories with different ids, so
        /// matching every column element needs both.
        /// </summary>
        public RevitElementId StructuralColumns { get; } =
            new RevitElementId((int) BuiltInCategory.OST_StructuralColumns);

        public RevitElementId Columns { get; } = new RevitElementId((int) BuiltInCategory.OST_Columns);
        public RevitElementId Roofs { get; } = new RevitElementId((int) BuiltInCategory.OST_Roofs);
        public RevitElementId RoofSoffit { get; } = new RevitElementId((int) BuiltInCategory.OST_RoofSoffit);
        public RevitElementId SlabEdge { get; } = new RevitElementId((int) BuiltInCategory.OST_SlabEdge);
        /// <summary>
        /// CurtaSystem and CurtainSystems wrap two different enum members, so they give different
        /// ids and cannot stand in for each other.
        /// </summary>
        public RevitElementId CurtaSystem { get; } = new RevitElementId((int) BuiltInCategory.OST_CurtaSystem);
        public RevitElementId CurtainSystems { get; } = new RevitElementId((int) BuiltInCategory.OST_CurtainSystems);

        /// <summary>
        /// Curtain wall panels and mullions have categories of their own, separate from Walls, so a
        /// check against Walls alone does not reach them.
        /// </summary>
        public RevitElementId CurtainWallPanels { get; } =
            new RevitElementId((int) BuiltInCategory.OST_CurtainWallPanels);

        public RevitElementId CurtainWallMullions { get; } =
            new RevitElementId((int) BuiltInCategory.OST_CurtainWallMullions);

        /// <summary>
        /// StairsRailing, RailingTermination and RailingSupport are three separate ids, so each
        /// must be tested on its own.
        /// </summary>
        public RevitElementId StairsRailing { get; } = new RevitElementId((int) BuiltInCategory.OST_StairsRailing);

        public RevitElementId RailingTermination { get; } =
            new RevitElementId((int) BuiltInCategory.OST_RailingTermination);

        public RevitElementId RailingSupport { get; } = new RevitElementId((int) BuiltInCategory.OST_RailingSupport);
        public RevitElementId Ramps { get; } = new RevitElementId((int) BuiltInCategory.OST_Ramps);
        public RevitElementId Stairs { get; } = new RevitElementId((int) BuiltInCategory.OST_Stairs);

        /// <summary>
        /// StructuralFraming, StructuralFoundation, StructuralStiffener and StructConnections each
        /// map to their own category, and none of them shares an id with StructuralColumns.
        /// </summary>
        public RevitElementId StructuralFraming { get; } =
            new RevitElementId((int) BuiltInCategory.OST_StructuralFraming);

        public RevitElementId StructuralFoundation { get; } =
            new RevitElementId((int) BuiltInCategory.OST_StructuralFoundation);

        public RevitElementId StructuralStiffener { get; } =
            new RevitElementId((int) BuiltInCategory.OST_StructuralStiffener);

        public RevitElementId StructConnections { get; } =
            new RevitElementId((int) BuiltInCategory.OST_StructConnections);

        public RevitElementId LightingFixtures { get; } =
            new RevitElementId((int) BuiltInCategory.OST_LightingFixtures);

        public RevitElementId LightingDevices { get; } =
            new RevitElementId((int) BuiltInCategory.OST_LightingDevices);

        /// <summary>
        /// Straight ducts, flexible ducts, fittings, accessories, insulation and lining each have a
        /// separate category, so code that gathers a whole duct run must test each of these ids.
        /// </summary>
        public RevitElementId DuctCurves { get; } = new RevitElementId((int) BuiltInCategory.OST_DuctCurves);
        public RevitElementId DuctInsulations { get; } = new RevitElementId((int) BuiltInCategory.OST_DuctInsulations);
        public RevitElementId DuctLining { get; } = new RevitElementId((int) BuiltInCategory.OST_DuctLining);
        public RevitElementId DuctFitting { get; } = new RevitElementId((int) BuiltInCategory.OST_DuctFitting);
        public RevitElementId DuctAccessory { get; } = new RevitElementId((int) BuiltInCategory.OST_DuctAccessory);
        public RevitElementId FlexDuctCurves { get; } = new RevitElementId((int) BuiltInCategory.OST_FlexDuctCurves);
        /// <summary>
        /// The pipe group mirrors the duct group, except that it has no lining entry.
        /// </summary>
        public RevitElementId PipeCurves { get; } = new RevitElementId((int) BuiltInCategory.OST_PipeCurves);
        public RevitElementId PipeInsulations { get; } = new RevitElementId((int) BuiltInCategory.OST_PipeInsulations);
        public RevitElementId PipeFitting { get; } = new RevitElementId((int) BuiltInCategory.OST_PipeFitting);
        public RevitElementId PipeAccessory { get; } = new RevitElementId((int) BuiltInCategory.OST_PipeAccessory);
        public RevitElementId FlexPipeCurves { get; } = new RevitElementId((int) BuiltInCategory.OST_FlexPipeCurves);
        /// <summary>
        /// Cable tray and conduit each come with a fitting category; ConductFitting is the property
        /// that wraps OST_ConduitFitting.
        /// </summary>
        public RevitElementId CableTray { get; } = new RevitElementId((int) BuiltInCategory.OST_CableTray);
        public RevitElementId CableTrayFitting { get; } = new RevitElementId((int) BuiltInCategory.OST_CableTrayFitting);
        public RevitElementId Conduit { get; } = new RevitElementId((int) BuiltInCategory.OST_Conduit);
        public RevitElementId ConductFitting { get; } = new RevitElementId((int) BuiltInCategory.OST_ConduitFitting);

        /// <summary>
        /// Communication, data, nurse call and telephone devices are four separate categories,
        /// alongside FireAlarmDevices and SecurityDevices above.
        /// </summary>
        public RevitElementId CommunicationDevices { get; } =
            new RevitElementId((int) BuiltInCategory.OST_CommunicationDevices);

        public RevitElementId DataDevices { get; } = new RevitElementId((int) BuiltInCategory.OST_DataDevices);

        public RevitElementId NurseCallDevices { get; } =
            new RevitElementId((int) BuiltInCategory.OST_NurseCallDevices);

        public RevitElementId TelephoneDevices { get; } =
            new RevitElementId((int) BuiltInCategory.OST_TelephoneDevices);

        public RevitElementId PlumbingFixtures { get; } =
            new RevitElementId((int) BuiltInCategory.OST_PlumbingFixtures);

        public RevitElementId Sprinklers { get; } = new RevitElementId((int) BuiltInCategory.OST_Sprinklers);
        public RevitElementId Planting { get; } = new RevitElementId((int) BuiltInCategory.OST_Planting);
        public RevitElementId Parking { get; } = new RevitElementId((int) BuiltInCategory.OST_Parking);
        public RevitElementId BuildingPad { get; } = new RevitElementId((int) BuiltInCategory.OST_BuildingPad);
        public RevitElementId Furniture { get; } = new RevitElementId((int) BuiltInCategory.OST_Furniture);

        public RevitElementId FurnitureSystems { get; } =
            new RevitElementId((int) BuiltInCategory.OST_FurnitureSystems);

        public RevitElementId Site { get; } = new RevitElementId((int) BuiltInCategory.OST_Site);
        public RevitElementId Entourage { get; } = new RevitElementId((int) BuiltInCategory.OST_Entourage);
        public RevitElementId Mass { get; } = new RevitElementId((int) BuiltInCategory.OST_Mass);
        public RevitElementId Casework { get; } = new RevitElementId((int) BuiltInCategory.OST_Casework);
        public RevitElementId ReferenceLines { get; } = new RevitElementId((int) BuiltInCategory.OST_ReferenceLines);
        public RevitElementId Fascia { get; } = new RevitElementId((int) BuiltInCategory.OST_Fascia);
        public RevitElementId Gutter { get; } = new RevitElementId((int) BuiltInCategory.OST_Gutter);
        public RevitElementId Ceilings { get; } = new RevitElementId((int) BuiltInCategory.OST_Ceilings);
        public RevitElementId Cornices { get; } = new RevitElementId((int) BuiltInCategory.OST_Cornices);
        /// <summary>
        /// MepSpaces wraps OST_MEPSpaces; AnalyticSpaces on the next line is a different category
        /// with its own id.
        /// </summary>
        public RevitElementId MepSpaces { get; } = new RevitElementId((int) BuiltInCategory.OST_MEPSpaces);
        public RevitElementId AnalyticSpaces { get; } = new RevitElementId((int) BuiltInCategory.OST_AnalyticSpaces);
    }
}
