/*
 * Copying is recursive. Each entry point creates the destination object, records the pair in the
 * session's clone map before filling it, and then CopyFields walks the source descriptor's value,
 * ownership, reference, reference-collection and reference-dictionary fields. References go to
 * registered cloners, which receive the session itself and may call back into it. Instance values
 * are only queued during copying. Complete must run after all cloning so their family and context
 * ids can be translated to clones. Helpers whose type argument is known only at run time are
 * reached through cached MethodInfo objects.
 */
using Galmeria.Cloning.Data;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.ModelsRepository.CloneComparer;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.Objects;
using Guard;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace Galmeria.ModelsRepository.Cloning;

/// <summary>
/// One run of <see cref="ConcurrentCloner"/> into a destination repository. A cloned object is made in
/// the model of its destination owner under the model object id of its source; its values are
/// copied, its owned objects cloned with it, and each reference is handed to the cloner that the
/// reference field's descriptor names. Instance values are written once every object is cloned
/// (<see cref="Complete"/>), their family and context ids translated through the clone map.
/// </summary>
internal sealed class CloningSession : ICloningSession
{
    /// <summary>
    /// GetMethod looks these up by name among private static methods. Renaming one, or making it an
    /// instance method, leaves a null here that fails at first use.
    /// </summary>
    private static readonly MethodInfo CopyValueMethod = GetMethod(nameof(CopyValue));
    private static readonly MethodInfo CloneDictionaryMethod = GetMethod(nameof(CloneDictionary));
    private static readonly MethodInfo SetInstanceValueMethod = GetMethod(nameof(SetInstanceValue));

    private readonly ICloningRepositoryAccess _destination;
    /// <summary>
    /// Matched against a field descriptor's FieldCloner type, and the first cloner that is an
    /// instance of it is used.
    /// </summary>
    private readonly IReadOnlyList<IConcurrentDataPropertyReferenceCloner> _referenceCloners;
    /// <summary>
    /// Matched by ObjectType against a destination root, and the first match is used.
    /// </summary>
    private readonly IReadOnlyList<IConcurrentObjectCloneTranslator> _translators;
    private readonly bool _forceGeneratingNewId;
    private readonly CloningParameters _cloningParameters;
    /// <summary>
    /// Shared by every entry point and exposed through CloneMap to the reference cloners.
    /// </summary>
    private readonly CloneMap _cloneMap = new();
    /// <summary>
    /// Filled by CopyFields and drained, then cleared, by Complete.
    /// </summary>
    private readonly List<InstanceValuesToClone> _instanceValues = new();

    public CloningSession(ICloningRepositoryAccess destination,
                          IReadOnlyList<IConcurrentDataPropertyReferenceCloner> referenceCloners,
                          IReadOnlyList<IConcurrentObjectCloneTranslator> translators,
                          bool forceGeneratingNewId,
                          CloningParameters cloningParameters)
    {
        ThrowIf.Argument.IsNull(destination);
        ThrowIf.Argument.IsNull(referenceCloners);
        ThrowIf.Argument.IsNull(translators);
        ThrowIf.Argument.IsNull(cloningParameters);

        _destination = destination;
        _referenceCloners = referenceCloners;
        _translators = translators;
        _forceGeneratingNewId = forceGeneratingNewId;
        _cloningParameters = cloningParameters;
    }

    public ICloneMap CloneMap => _cloneMap;

    public IReadWriteRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner, IReadOnlyRepositoryObject sourceObject)
    {
        ThrowIf.Argument.IsNull(destinationOwner);
        ThrowIf.Argument.IsNull(sourceObject);

        // The pair is recorded before the fields are copied. Clone map lookups made while copying,
        // including those by reference cloners, therefore already find this clone.
        var clone = destinationOwner.GetObjectReflection().NewObject<IReadWriteRepositoryObject>(sourceObject);
        AppendClonedPair(sourceObject, clone);
        CopyFields(destinationOwner, sourceObject, clone);
        return clone;
    }

    /// <summary>
    /// A root already cloned in this session is returned as it is. Otherwise the root is restored
    /// under its own id, or cloned under a new model id when the session forces new ids (its objects
    /// keep their model object ids either way).
    /// </summary>
    public IRepositoryObject RestoreOrCloneRootObject(IReadOnlyRepositoryRootObject sourceRootObject)
    {
        ThrowIf.Argument.IsNull(sourceRootObject);

        // Keeps one destination root per source root, even when the root is reached several times
        // through references.
        if (_cloneMap.TryGetClone(sourceRootObject, out IReadWriteRepositoryObject? known))
        {
            return known;
        }

        // The root's write interface becomes the generic argument of the chosen
        // ICloningRepositoryAccess method.
        var rootType = sourceRootObject.GetObjectReflection().DataDescriptor.WriteIfaceType;
        // The new-id method receives the source root object, and the target-id method receives
        // only its data object id. Both are called by reflection because the root type is known
        // only at run time.
        var root = _forceGeneratingNewId
                       ? NewRootObject(nameof(ICloningRepositoryAccess.NewRootObject), rootType, sourceRootObject)
                       : NewRootObject(nameof(ICloningRepositoryAccess.NewRootObjectWithTargetId), rootType, sourceRootObject.Id.DataObjectId);

        AppendClonedPair(sourceRootObject, root);
        // A root is its own destination owner for all the objects cloned beneath it.
        CopyFields(root, sourceRootObject, root);
        return root;
    }

    /// <summary>
    /// The object that stands for the source in the destination: looked up by the translator of its
    /// root's kind inside the root's clone or translation.
    /// </summary>
    public bool TryGetTranslatedObject(IReadOnlyRepositoryObject sourceObject, [MaybeNullWhen(false)] out IReadOnlyRepositoryObject translatedObject)
    {
        ThrowIf.Argument.IsNull(sourceObject);

        translatedObject = null;
        var sourceRoot = sourceObject.GetObjectReflection().GetRootObject();
        // Prefers this session's own pair for the source root, then an existing destination root
        // with the same id.
        IRepositoryObject? destinationRoot = _cloneMap.TryGetClonePair(sourceRoot, out var pair)
                                                 ? pair.ClonedObject
                                                 : TryGetTranslatedRootObject(sourceRoot, out var translatedRoot) ? translatedRoot : null;

        // Fails when there is no destination root or when the stored object is not a root object.
        if (destinationRoot is not IReadOnlyRepositoryRootObject readOnlyRoot)
        {
            return false;
        }

        // With no matching translator the result is false, and translatedObject stays null.
        var translator = _translators.FirstOrDefault(t => t.ObjectType.IsInstanceOfType(readOnlyRoot));
        return translator is not null && translator.TryTranslateObject(readOnlyRoot, sourceObject, out translatedObject);
    }

    /// <summary>
    /// An available root of the destination with the source root's id.
    /// </summary>
    public bool TryGetTranslatedRootObject(IReadOnlyRepositoryRootObject sourceRootObject, [MaybeNullWhen(false)] out IRepositoryRootObject translatedRootObject)
    {
        ThrowIf.Argument.IsNull(sourceRootObject);

        // The InstanceId wraps the source root's data object id, and only objects the Available
        // strategy yields are found.
        var found = _destination.TryGetObject(new InstanceId(sourceRootObject.Id.DataObjectId),
                                              out IReadWriteRepositoryRootObject? root,
                                              ObjectAccessStrategy.Available);
        translatedRootObject = root;
        return found;
    }

    /// <summary>
    /// Both kinds of pair go into one map, so a translated pair replaces a cloned one for the same
    /// source, and the reverse.
    /// </summary>
    public void AppendClonedPair(IReadOnlyRepositoryObject sourceObject, IReadWriteRepositoryObject clonedObject)
        => _cloneMap.Append(new ClonePair(sourceObject, clonedObject, CloneObjectType.ClonedObject));

    public void AppendTranslatedPair(IReadOnlyRepositoryObject sourceObject, IReadWriteRepositoryObject translatedObject)
        => _cloneMap.Append(new ClonePair(sourceObject, translatedObject, CloneObjectType.TranslatedObject));

    /// <summary>
    /// Writes the instance values of the cloned objects, now that the clone map knows every object
    /// their ids name.
    /// </summary>
    public void Complete()
    {
        foreach (var values in _instanceValues)
        {
            var destination = values.Destination.GetObjectReflection();

            foreach (var value in values.Values.AsEnumerable())
            {
                // The type argument comes from the value's IReadableDataField<T> interface. A
                // value implementing IReadableDataField<double> calls SetInstanceValue<double>.
                // First throws when the value implements no such interface.
                var valueType = value.Value.GetType().GetInterfaces()
                                     .First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IReadableDataField<>))
                                     .GetGenericArguments()[0];
                // The field id is translated so that its family object and context path name the
                // clones.
                Invoke(SetInstanceValueMethod.MakeGenericMethod(valueType), null, destination, Translate(value.FieldId), value.Value.GetValue());
            }

            foreach (var openedField in values.OpenedFields.AsEnumerable())
            {
                // Opened flags go through the same translation and are set to true.
                destination.SetInstanceValueOpened(Translate(openedField), true);
            }
        }

        // Clearing the queue stops a second Complete from writing the same values again.
        _instanceValues.Clear();
    }

    private void CopyFields(IReadWriteRepositoryRootObject destinationOwner, IReadOnlyRepositoryObject sourceObject, IReadWriteRepositoryObject clone)
    {
        var source = sourceObject.GetObjectReflection();
        var destination = clone.GetObjectReflection();
        var descriptor = source.DataDescriptor;

        // A null source value is skipped, so the destination keeps whatever the factory set.
        foreach (var field in descriptor.ValueFields)
        {
            Invoke(CopyValueMethod.MakeGenericMethod(field.FieldType), null, source, destination, field.FieldId);
        }

        // The current-context instance values and opened fields are snapshotted into constant
        // lists now, and written later by Complete.
        _instanceValues.Add(new InstanceValuesToClone(sourceObject,
                                                      clone,
                                                      source.GetCurrentContextInstanceValues().AsEnumerable()
                                                            .Select(pair => new InstanceValue(pair.Key, pair.Value)).ToConstantList(),
                                                      source.GetCurrentContextOpenedFields().AsEnumerable().ToConstantList()));

        foreach (var field in descriptor.OwnershipFields)
        {
            var sourceChild = source.GetReadOnlyReferenceObject<IReadOnlyRepositoryObject>(field.FieldId);
            // An empty ownership field stays as the factory left it.
            if (sourceChild is null)
            {
                continue;
            }

            // The object factory may have made the owned object with its owner already.
            var child = destination.GetReferenceObject<IReadWriteRepositoryObject>(field.FieldId);
            // With no child made by the factory, the child is cloned recursively. Otherwise the
            // existing child is recorded as the clone and filled in place.
            if (child is null)
            {
                destination.SetReferenceObject(field.FieldId, CloneObject(destinationOwner, sourceChild));
            }
            else
            {
                AppendClonedPair(sourceChild, child);
                CopyFields(destinationOwner, sourceChild, child);
            }
        }

        foreach (var field in descriptor.ReferenceFields)
        {
            var reference = source.GetReadOnlyReferenceObject<IReadOnlyRepositoryObject>(field.FieldId);
            // A null source reference, or a cloner that returns null, leaves the destination field
            // untouched.
            var cloned = reference is null ? null : CloneReference(field.FieldCloner, destinationOwner, reference);
            if (cloned is not null)
            {
                destination.SetReferenceObject(field.FieldId, cloned);
            }
        }

        foreach (var field in descriptor.ReferenceCollectionFields)
        {
            foreach (var reference in source.GetReadOnlyCollectionReferences<IReadOnlyRepositoryObject>(field.FieldId))
            {
                var cloned = CloneReference(field.FieldCloner, destinationOwner, reference);
                // The check by data object id stops two source references that map to one
                // destination object from adding it twice.
                if (cloned is not null && !destination.ContainsInReferenceCollection(field.FieldId, cloned.Id.DataObjectId))
                {
                    destination.AddToReferenceCollection(field.FieldId, cloned);
                }
            }
        }

        foreach (var field in descriptor.ReferenceDictionaryFields)
        {
            // The dictionary's key type is known only at run time, so the static helper gets the
            // session passed in explicitly.
            Invoke(CloneDictionaryMethod.MakeGenericMethod(field.KeyType), null, this, destinationOwner, source, destination, field);
        }
    }

    private IRepositoryObject? CloneReference(Type fieldCloner, IReadWriteRepositoryRootObject destinationOwner, IReadOnlyRepositoryObject reference)
    {
        // A field whose cloner type has no registered instance stops the whole copy with
        // InvalidOperationException.
        var cloner = _referenceCloners.FirstOrDefault(fieldCloner.IsInstanceOfType)
                  ?? throw new InvalidOperationException($"No reference cloner {fieldCloner} is registered");

        // The session is passed so the cloner can consult the clone map, clone objects or record
        // translated pairs.
        return cloner.CloneObject(destinationOwner, reference, this, _cloningParameters);
    }

    private InstanceFieldId Translate(InstanceFieldId fieldId)
    {
        // Each element of the context path and the family's object id are mapped through the clone
        // map. Ids with no clone are kept, so the path [A, B] with only A cloned to A2 becomes
        // [A2, B].
        var path = fieldId.FamilyId.ContextId.RootPathId;
        // An empty path maps to the shared empty context id.
        var context = path.IsEmpty
                          ? InstanceContextId.EmptyContextId
                          : new InstanceContextId(new ContextPath(Enumerable.Range(0, path.Length).Select(i => Translate(path.At(i))).ToArray()));

        return new InstanceFieldId(new FamilyId(Translate(fieldId.FamilyId.DataObjectId), context), fieldId.DataFieldId);
    }

    /// <summary>
    /// Falls back to the source id itself when the map holds no IReadWriteRepositoryObject for it.
    /// </summary>
    private RepositoryObjectId Translate(RepositoryObjectId sourceId)
        => _cloneMap.TryGetClone(sourceId, out IReadWriteRepositoryObject? clone) ? clone.Id.DataObjectId : sourceId;

    private IReadWriteRepositoryRootObject NewRootObject(string methodName, Type rootType, object argument)
    {
        // The method is taken from the interface by name and closed over the root's runtime type.
        var method = typeof(ICloningRepositoryAccess).GetMethod(methodName)!.MakeGenericMethod(rootType);
        return (IReadWriteRepositoryRootObject)Invoke(method, _destination, argument)!;
    }

    private static void CopyValue<TValue>(IReadOnlyRepositoryObjectReflection source, IRepositoryObjectReflection destination, DataValueFieldId field)
    {
        var value = source.GetValue<TValue>(field);
        if (value is not null)
        {
            destination.SetValue(field, value);
        }
    }

    private static void CloneDictionary<TKey>(CloningSession session,
                                              IReadWriteRepositoryRootObject destinationOwner,
                                              IReadOnlyRepositoryObjectReflection source,
                                              IRepositoryObjectReflection destination,
                                              IDataReferenceDictionaryFieldDescriptor field)
    {
        // Keys are copied unchanged, and entries whose cloner returns null are left out.
        foreach (var (key, reference) in source.GetReadOnlyDictionaryReferences<TKey, IReadOnlyRepositoryObject>(field.FieldId))
        {
            var cloned = session.CloneReference(field.FieldCloner, destinationOwner, reference);
            if (cloned is not null)
            {
                destination.SetToReferenceDictionary(field.FieldId, key, cloned);
            }
        }
    }

    /// <summary>
    /// The cast succeeds because TValue was read from the value's own IReadableDataField interface.
    /// </summary>
    private static void SetInstanceValue<TValue>(IRepositoryObjectReflection destination, InstanceFieldId fieldId, object value)
        => destination.SetInstanceValue(fieldId, (TValue)value);

    private static MethodInfo GetMethod(string name)
        => typeof(CloningSession).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static)!;

    // The generic helpers are called for field types known only at run time; their own exceptions
    // come out as they are.
    private static object? Invoke(MethodInfo method, object? target, params object?[] arguments)
        => method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
}
