namespace Galmeria.ModelsRepository.CollaborationDataProvider.WorkingCopy;

/// <summary>
/// A data provider that gives its working copy controller, so that another repository can read its applied transactions.
/// </summary>
internal interface IWorkingCopyControllerSource
{
    IWorkingCopyController WorkingCopyController { get; }
}
