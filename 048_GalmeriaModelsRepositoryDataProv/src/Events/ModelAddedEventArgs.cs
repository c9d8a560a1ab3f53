/*
 * Event data naming a model that was added.
 */
namespace Galmeria.ModelsRepository.DataProvider.Events;

public sealed class ModelAddedEventArgs : ModelOperationEventArgs
{
    public ModelAddedEventArgs(ModelId modelId) : base(modelId)
    {
    }
}
