using System;
using System.Collections.Generic;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.CommonValueObjects;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;

namespace Galmeria.ModelsRepository.BasicData
{
    /// <summary>
    /// Space Facade Mesh
    /// </summary>
    [Obsolete("Use IStaticGraphic instead")]
    [PredefinedFamilyAttribute("{768848EA-D505-40DF-80A4-CB758DD48A1A}", "Graphics")]
    [FacadeComparer(typeof(SpaceMeshEqualityComparer))]
    [FamilyWithLimitedAccess(FamilyAccessibility.Private)]
    public interface ISpaceMesh: ISpaceDrawable, IMultipleFamilyFacade
    {
        /// <summary>
        /// Mesh faces
        /// </summary>
        [FamilyProperty("Faces", "Faces", "Graphics", PropertyEditMode.None)]
        IReadOnlyList<Int32> Faces { get; }

        /// <summary>
        /// Mesh vertices
        /// </summary>
        [FamilyProperty("Vertices", "Vertices", "Graphics", PropertyEditMode.Readonly)]
        IReadOnlyList<Position3D> Vertices { get; }

        /// <summary>
        /// Color
        /// </summary>
        [FamilyProperty("Color", "Color", "Graphics")]
        Galmeria.CommonValueObjects.Color Color { get; }

        /// <summary>
        /// Cutting Direction
        /// </summary>
        [FamilyProperty("CutDirection", "CuttingDirection", "Cutting")]
        Vector3 CutDirection { get; }

        /// <summary>
        /// Cut start
        /// </summary>
        [FamilyProperty("CutStart", "CutFrom", "Cutting")]
        Galmeria.Common.InternationalSystemOfUnits.Meter CutStart { get; }

        /// <summary>
        /// Cut length
        /// </summary>
        [FamilyProperty("CutLength", "CutLength", "Cutting")]
        Distance CutLength { get; }
    }
}
