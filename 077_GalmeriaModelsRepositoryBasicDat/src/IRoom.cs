using System;
using System.Collections.Generic;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Mesh;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;

namespace Galmeria.ModelsRepository.BasicData
{
    /// <summary>
    /// Room Facade
    /// </summary>
    [PredefinedFamilyAttribute("{DEB913B5-C719-490A-848A-DBC71A21542D}", "Room")]
    [FacadeComparer(typeof(RoomEqualityComparer))]
    public interface IRoom: ISingleFamilyFacade, IDrawable
    {
        /// <summary>
        /// Room Number
        /// </summary>
        [FamilyProperty("Number", "RoomNumber", "Room", lockState: LockState.Computed)]
        String Number { get; }

        /// <summary>
        /// Room Name
        /// </summary>
        [FamilyProperty("Name", "RoomName", "Room", lockState: LockState.Computed)]
        String Name { get; }

        /// <summary>
        /// Room Height
        /// </summary>
        [FamilyProperty("Height", "Height", "Room", lockState: LockState.Computed)]
        Length Height { get; }

        /// <summary>
        /// Reference Points
        /// </summary>
        [FamilyProperty("ReferencePoints", "ReferencePoints", "Room", editMode: PropertyEditMode.None, lockState: LockState.Computed)]
        IReadOnlyList<Position3D> ReferencePoints { get; }
    }
}
