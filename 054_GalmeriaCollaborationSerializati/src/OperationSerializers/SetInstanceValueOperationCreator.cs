/*
 * Builds a SetInstanceValueOperation<T> from an untyped value whose type the instance value
 * serializer chooses at run time.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.ModelsRepository.DataProvider;
using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers
{
    /// <summary>
    /// Represents a <see cref="SetInstanceValueOperation" /> creator.
    /// </summary>
    /// <typeparam name="T">Value type.</typeparam>
    internal sealed class SetInstanceValueOperationCreator<T> : ISetInstanceValueOperationCreator
    {
        /// <inheritdoc />
        public SetInstanceValueOperation CreateOperation(InstanceFieldId fieldId, object newValue)
        {
            ThrowIf.Argument.IsNull(newValue, nameof(newValue));
            // The cast throws InvalidCastException when newValue's runtime type is not T.
            return new SetInstanceValueOperation<T>(fieldId, (T)newValue);
        }
    }
}
