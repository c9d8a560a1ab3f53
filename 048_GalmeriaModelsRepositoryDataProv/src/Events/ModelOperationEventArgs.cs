/*
 * Base event data for model-level operations. Its constructor is protected, so only derived
 * classes carry the model identifier.
 */
using System;
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.DataProvider.Events;

public class ModelOperationEventArgs : EventArgs
{
    [PublicInterface]
    protected ModelOperationEventArgs(ModelId modelId) => ModelId = modelId;

    [PublicInterface]
    public ModelId ModelId { get; }
}
