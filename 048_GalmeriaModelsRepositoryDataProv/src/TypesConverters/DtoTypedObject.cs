/*
 * Serializable pair of a serialized byte payload and the Type it belongs to. Every constructor and
 * setter keeps both values non-null.
 */
using System.Runtime.Serialization;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    [Serializable]
    public sealed class DtoTypedObject
    {
        public DtoTypedObject()
        {
            // The starting state is an empty payload tagged as Int32, so neither property is ever
            // null.
            _dtoValue  = Array.Empty<Byte>();
            _valueType = typeof(Int32);
        }

        public DtoTypedObject(Byte[] dtoValue, Type valueType)
        {
            // valueType is checked before dtoValue, so when both are null the error names
            // valueType.
            Guard.ThrowIf.Argument.IsNull(valueType, nameof(valueType));
            Guard.ThrowIf.Argument.IsNull(dtoValue, nameof(dtoValue));

            _dtoValue  = dtoValue;
            _valueType = valueType;
        }

        [DataMember]
        public Byte[] DtoValue
        {
            get => _dtoValue;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                _dtoValue = value;
            }
        }

        [DataMember]
        public Type ValueType
        {
            get => _valueType;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                _valueType = value;
            }
        }

        private Byte[] _dtoValue;
        private Type   _valueType;
    }
}
