/*
 * Couples a source repository object with its writable counterpart and records, through the kind
 * flag, whether that counterpart was newly cloned or translated.
 */
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;
using Guard;

namespace Galmeria.ModelsRepository.Cloning
{
    public sealed class ClonePair
    {
        private readonly CloneObjectType _cloneObjectType;

        public ClonePair(IReadOnlyRepositoryObject sourceObject,
                         IReadWriteRepositoryObject clonedObject,
                         CloneObjectType cloneObjectType)
        {
            ThrowIf.Argument.IsNull(clonedObject);
            ThrowIf.Argument.IsNull(sourceObject);

            SourceObject     = sourceObject;
            ClonedObject     = clonedObject;
            _cloneObjectType = cloneObjectType;
        }

        public IReadOnlyRepositoryObject SourceObject { get; }

        public IReadWriteRepositoryObject ClonedObject { get; }

        /// <summary>
        /// True only for ClonedObject; a pair built with TranslatedObject, or with any other
        /// numeric value of the enum, reports false.
        /// </summary>
        public bool WasCloned
        {
            get => _cloneObjectType == CloneObjectType.ClonedObject;
        }
    }
}
