using Galmeria.ModelRepository.CommonFamilyHelpers;
using Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Galmeria.ModelsRepository.Utils
{
    /// <summary>
    /// Transformer leader.
    /// This interface should be useful for converting of old leaders.
    /// </summary>
    public interface IConcurrentLeaderTransformer :
        IConcurrentLeaderGlobalPositionProvider
    {
        /// <summary>
        /// Gets global leader positions together with the leader dependencies.
        /// </summary>
        /// <param name="readAccess">The model repository read access.</param>
        /// <param name="leader">The leader whose global positions should be got.</param>
        /// <param name="dependencies">
        /// The list of leader dependencies if succeed.
        /// For new bound leader or bound leader with new bind strategy this parameter is null.
        /// </param>
        /// <remarks>
        /// Throws:
        ///  - <see cref="Galmeria.Functional.EntityCorrupted"/>;
        ///  - <see cref="Galmeria.Functional.InvalidOperationException"/>;
        ///  - <see cref="Galmeria.Core.Container.FatalException"/>;
        /// </remarks>
        LeaderPositionParameters GetGlobalPositionsWithDependencies(IRepositoryReadAccess readAccess, ILeaderBase leader, out IReadOnlyList<FamilyId> dependencies);

        /// <summary>
        /// Bind leader position specific of leader family to product instance.
        /// </summary>
        /// <typeparam name="T">Required type of leader family item.</typeparam>
        /// <param name="readAccess">The model repository read access.</param>
        /// <param name="leaderFamily">The leader family marker specific to oonly one leader family.</param>
        /// <param name="bindingKind">Kind of leader position binding.</param>
        /// <param name="productInstanceIdToBind">Identifier of product instance to bind leader position to it.</param>
        /// <remarks>
        /// Current global leader position is used.
        /// </remarks>
        /// <exception cref="Galmeria.Functional.FamilyEnumeratorOperationFailed">
        /// In the specified <paramref name="readAccess"/> model repository some leader family item can be deleted asynchronously.
        /// </exception>
        void BindLeaderPositionToProductInstance<T>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<T> leaderFamily,
            LeaderPositionBindingKind bindingKind,
            ProductInstanceId productInstanceIdToBind)
            where T : class, ILeaderBase;

        /// <summary>
        /// Bind leader position specific of leader family to product instance.
        /// </summary>
        /// <typeparam name="T">Required type of leader family item.</typeparam>
        /// <param name="readAccess">The model repository read access.</param>
        /// <param name="leaderFamily">The leader family marker specific to oonly one leader family.</param>
        /// <param name="bindingKind">Kind of leader position binding.</param>
        /// <param name="productInstanceIdToBind">Identifier of product instance to bind leader position to it.</param>
        /// <param name="globalPositionParameters">New leader position parameters.</param>
        /// <exception cref="Galmeria.Functional.FamilyEnumeratorOperationFailed">
        /// In the specified <paramref name="readAccess"/> model repository some leader family item can be deleted asynchronously.
        /// </exception>
        void BindLeaderPositionToProductInstance<T>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<T> leaderFamily,
            LeaderPositionBindingKind bindingKind,
            ProductInstanceId productInstanceIdToBind,
            in LeaderPositionParameters globalPositionParameters)
            where T : class, ILeaderBase;

        /// <summary>
        /// Set binding kind for leader
        /// </summary>
        /// <typeparam name="T">Required type of leader family item.</typeparam>
        /// <param name="readAccess">The model repository read access.</param>
        /// <param name="leaderFamily">The leader family marker specific to oonly one leader family.</param>
        /// <param name="newBindingKind">The binding kind to set up for leader.</param>
        /// <exception cref="Galmeria.Functional.FamilyEnumeratorOperationFailed">
        /// In the specified <paramref name="readAccess"/> model repository some leader family item can be deleted asynchronously.
        /// </exception>
        void SetPositionBindingKind<T>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<T> leaderFamily,
            LeaderPositionBindingKind newBindingKind)
            where T : class, ILeaderBase;

        /// <summary>
        /// Sets global position parameters.
        /// </summary>
        /// <typeparam name="T">Required type of leader family item.</typeparam>
        /// <param name="readAccess">The model repository read access.</param>
        /// <param name="leaderFamily">The leader family marker specific to one leader family only.</param>
        /// <param name="globalPositionParameters">New global position.</param>
        void SetGlobalPositions<T>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<T> leaderFamily,
            in LeaderPositionParameters globalPositionParameters)
            where T : class, ILeaderBase;

        /// <summary>
        /// Transform leader position incapsulated to a model shift.
        /// </summary>
        /// <typeparam name="T">Required type of leader family item.</typeparam>
        /// <param name="readAccess">The model repository read access.</param>
        /// <param name="leaderFamily">The leader family marker specific to oonly one leader family.</param>
        /// <param name="modelShift">Transformation incapsulated to a model shift.</param>
        void TransformLeaderPosition<T>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<T> leaderFamily,
            in SpaceVector modelShift)
            where T : class, ILeaderBase;

        /// <summary>
        /// Transform extension line position incapsulated to a model shift.
        /// </summary>
        /// <typeparam name="T">Required type of leader family item.</typeparam>
        /// <param name="readAccess">The model repository read access.</param>
        /// <param name="leaderFamily">The leader family marker specific to oonly one leader family.</param>
        /// <param name="modelShift">Transformation incapsulated to a model shift.</param>
        /// <remarks>
        /// If a leader does not contain extension line stuff it should do nothing.
        /// </remarks>
        void TransformExtensionLinePosition<T>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<T> leaderFamily,
            in SpaceVector modelShift)
            where T : class, ILeaderBase;

        /// <summary>
        /// Transform leader position.
        /// </summary>
        /// <typeparam name="T">Required type of leader family item.</typeparam>
        /// <param name="leaderFamily">The leader family marker specific to oonly one leader family.</param>
        /// <param name="modelTransformation">The full transformation matrix.</param>
        /// <remarks>
        /// Should be called inside a transaction else an exception will be thrown.
        /// </remarks>
        void TransformUnboundPositions<T>(PredefinedFamily<T> leaderFamily, TransformationMatrix modelTransformation) where T : class, ILeaderBase;

        /// <summary>
        /// Transform of whole 3D leader.
        /// </summary>
        /// <typeparam name="T">Required type of leader family item.</typeparam>
        /// <param name="readAccess">The model repository read access.</param>
        /// <param name="leaderFamily">The leader family marker specific to oonly one leader family.</param>
        /// <param name="modelTransformation">The full transformation matrix.</param>
        /// <remarks>
        /// Should be called inside a transaction else an exception will be thrown.
        /// </remarks>
        void TransformWholeLeader<T>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<T> leaderFamily,
            TransformationMatrix modelTransformation) where T : class, ILeaderBase;
    }
}
