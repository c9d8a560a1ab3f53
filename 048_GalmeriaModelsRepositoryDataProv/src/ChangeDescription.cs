namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// One change of the model as reported to the change reactors: the event that describes it and, when
/// known, the data type of the object it affected.
/// </summary>
public sealed class ChangeDescription
{
    public ChangeDescription(EventArgs @event, DataTypeId? dataTypeId = null)
    {
        Guard.ThrowIf.Argument.IsNull(@event);

        Event = @event;
        DataTypeId = dataTypeId;
    }

    public EventArgs Event { get; }

    public DataTypeId? DataTypeId { get; }

    public override string ToString() => DataTypeId is null ? Event.ToString()! : $"{Event} ({DataTypeId})";
}
