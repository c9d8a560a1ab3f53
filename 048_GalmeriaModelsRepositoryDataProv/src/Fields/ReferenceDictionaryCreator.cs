/*
 * Creates empty dictionaries from keys of T to repository object ids, returning a new instance on
 * each call.
 */
using System.Collections;
using System.Collections.Generic;

namespace Galmeria.ModelsRepository.DataProvider.Fields;

internal sealed class ReferenceDictionaryCreator<T> : IReferenceDictionaryCreator
{
    public IDictionary CreateReferenceDictionary() => new Dictionary<T, RepositoryObjectId>();
}
