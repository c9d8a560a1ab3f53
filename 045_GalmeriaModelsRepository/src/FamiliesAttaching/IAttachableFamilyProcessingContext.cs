/*
 * Context whose changes are applied through a RepositoryWriteAccess; ChangesAlreadyApplied reports
 * whether that has happened.
 */
namespace Galmeria.ModelsRepository.FamiliesAttaching
{
    using Connection;

    public interface IAttachableFamilyProcessingContext
    {
        bool ChangesAlreadyApplied { get; }

        void ApplyChanges(RepositoryWriteAccess repositoryWriteAccess);
    }
}
