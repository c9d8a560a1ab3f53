/*
 * Declares the internal contract that the two call-logging proxies implement and forward: reading
 * and writing leader global positions with transformation matrices, moving unbound positions, and
 * exposing a binding kind.
 */
using Galmeria.ModelRepository.CommonFamilyHelpers;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Common.ValueObjects.Common;

#nullable enable annotations

namespace Galmeria.ModelsRepository.Utils
{
internal interface ILeaderTransformStrategy 
{
    /// <summary>
    /// All the matrices are in parameters, passed by read-only reference, so implementations cannot
    /// reassign them.
    /// </summary>
    LeaderPositionParameters GetGlobalLeaderPositions(
        ILeaderBase leader,
        in TransformationMatrixStruct boundInstanceTransformation,
        in TransformationMatrixStruct worldTransformation,
        in TransformationMatrixStruct cameraTransformation);

    /// <summary>
    /// T is limited to reference types implementing ILeaderBase, the constraint each proxy repeats.
    /// </summary>
    void SetGlobalLeaderPositions<T>(
        PredefinedFamily<T> leaderFamily,
        in LeaderPositionParameters globalPositionParameters,
        in TransformationMatrixStruct boundInstanceTransformation,
        in TransformationMatrixStruct cameraTransformation)
        where T : class, ILeaderBase;

    void TransformUnboundPositions<T>(
        PredefinedFamily<T> leaderFamily,
        in TransformationMatrixStruct targetTransformation,
        in TransformationMatrixStruct cameraTransformation)
        where T : class, ILeaderBase;

    /// <summary>
    /// Read-only; the proxies log and time every read of it.
    /// </summary>
    LeaderPositionBindingKind LeaderPositionBindingKind { get; }
}
}
