/*
 * Single-value field that starts from a required default and rejects null on every set.
 * GetTypedValue returns whatever was last stored.
 */
namespace Galmeria.ModelsRepository.DataProvider.Fields;

internal sealed class DataField<TValue> : IDataField<TValue>
{
    private TValue _value;

    public DataField(TValue defValue)
    {
        Guard.ThrowIf.Argument.IsNull(defValue);
        _value = defValue;
    }

    public void SetValue(TValue value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        _value = value;
    }

    public TValue GetTypedValue() => _value;

    object IDataField.GetValue() => _value!;
}
