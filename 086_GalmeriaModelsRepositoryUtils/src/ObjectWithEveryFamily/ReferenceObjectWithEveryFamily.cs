/*
 * Holds one object with every family as a fixed reference. TryGet always reports success and hands
 * back the object given at construction, after the null guard checked it.
 */
namespace Galmeria.ModelsRepository.Utils.ObjectWithEveryFamily
{
    using Galmeria.ModelsRepository.BasicData.ObjectWithEveryFamily;

    internal sealed class ReferenceObjectWithEveryFamily : IReferenceObjectWithEveryFamily
    {
        private readonly IObjectWithEveryFamily? _object;

        public ReferenceObjectWithEveryFamily(IObjectWithEveryFamily? objectWithEveryFamily)
        {
            Guard.ThrowIf.Argument.IsNull(objectWithEveryFamily, nameof(objectWithEveryFamily));
            _object = objectWithEveryFamily;
        }

        /// <summary>
        /// No lookup happens here, so the return value never depends on state.
        /// </summary>
        public bool TryGet(out IObjectWithEveryFamily? referencedObject)
        {
            referencedObject = this._object;
            return true;
        }
    }
}
