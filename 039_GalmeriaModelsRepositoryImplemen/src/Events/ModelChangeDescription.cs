namespace Galmeria.ModelsRepository.Implementation.Events;

/// <summary>
/// One change of the model as the model change listeners receive it.
/// </summary>
internal sealed class ModelChangeDescription
{
    public ModelChangeDescription(ChangeDescription changeDescription)
    {
        Guard.ThrowIf.Argument.IsNull(changeDescription);
        ChangeDescription = changeDescription;
    }

    public ChangeDescription ChangeDescription { get; }
}
