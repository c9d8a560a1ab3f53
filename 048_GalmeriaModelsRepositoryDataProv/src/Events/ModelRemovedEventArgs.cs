/*
 * Event data naming a model that was removed.
 */
namespace Galmeria.ModelsRepository.DataProvider.Events;

public sealed class ModelRemovedEventArgs : ModelOperationEventArgs
{
    public ModelRemovedEventArgs(ModelId modelId) : base(modelId)
    {
    }
}
