using System;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Mesh;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.CommonValueObjects;

namespace Galmeria.ModelsRepository.BasicData
{
    /// <summary>
    /// A linear object used to represent a row of elements - e.g. pipelines in cableway, or geometry of an HVAC duct, or to represent pipeline with profile transitions
    /// </summary>
    [PredefinedFamilyAttribute("{371447F7-F63B-47EB-85DF-D586F9EBC5EE}", "LinearVolume")]
    [FacadeComparer(typeof(LinearVolumeEqualityComparer))]
    public interface ILinearVolume: ISpaceDrawable, ISingleFamilyFacade
    {
        /// <summary>
        /// Segment length
        /// </summary>
        [FamilyProperty("Length", "Length", "Geometry")]
        Galmeria.Common.ValueObjects.Common.Length Length { get; }

        /// <summary>
        /// Length target value
        /// </summary>
        [FamilyProperty("TargetLength", "TargetLength", "Geometry", lockState: LockState.Computed)]
        Distance TargetLength { get; }

        /// <summary>
        /// Indication that this is the last element in the length
        /// </summary>
        [FamilyProperty("IsLastElement", "IsLastElement", "Geometry", lockState: LockState.Computed)]
        Boolean IsLastElement { get; }

        /// <summary>
        /// Profile type for inputs
        /// </summary>
        [FamilyProperty("InProfile", "InProfile", "InProfile")]
        PipeProfileType InProfile { get; }

        /// <summary>
        /// Width for inputs
        /// </summary>
        [FamilyProperty("InWidth", "Width", "InProfile")]
        Length InWidth { get; }

        /// <summary>
        /// Height for inputs
        /// </summary>
        [FamilyProperty("InHeight", "Height", "InProfile")]
        Length InHeight { get; }

        /// <summary>
        /// Profile type for outputs
        /// </summary>
        [FamilyProperty("OutProfile", "OutProfile", "OutProfile")]
        PipeProfileType OutProfile { get; }

        /// <summary>
        /// Width for outputs
        /// </summary>
        [FamilyProperty("OutWidth", "Width", "OutProfile")]
        Length OutWidth { get; }

        /// <summary>
        /// Height for outputs
        /// </summary>
        [FamilyProperty("OutHeight", "Height", "OutProfile")]
        Length OutHeight { get; }
    }
}
