/*
 * Extension methods that write repository identifiers to a primitive serializer and read them
 * back. Each Serialize method must be paired with its Deserialize counterpart because the parts
 * are read in exactly the order they were written. Composite identifiers are built from smaller
 * ones: a repository object id is a model guid, an object guid and an optional generated number
 * behind a bool flag. An instance id adds a context path, written as a count followed by that many
 * repository object ids. Field and type ids go through IDataStream as strings, and type definition
 * ids are written as a count of guids.
 */
using System;
using System.Collections.Generic;
using Galmeria.DataStream;
using Galmeria.Common.CodeConventions.Attributes;
using Guard;

namespace Galmeria.ModelsRepository.DataProvider.Extensions;

#pragma warning disable MA0048

public static class PrimitiveSerializerExtensions
{
    [PublicInterface]
    public static void SerializeModelId(this IPrimitiveSerializer serializer, ModelId modelId)
    {
        Guard.ThrowIf.Argument.IsNull(serializer);
        // A model id is just its guid, so it takes up one guid in the stream.
        serializer.SerializeGuid(modelId.ToGuid());
    }

    [PublicInterface]
    public static ModelId DeserializeModelId(this IPrimitiveSerializer serializer)
    {
        Guard.ThrowIf.Argument.IsNull(serializer);
        return new ModelId(serializer.DeserializeGuid());
    }

    [PublicInterface]
    public static void SerializeRepositoryObjectId(this IPrimitiveSerializer serializer,
        RepositoryObjectId repositoryObjectId)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryObjectId);
        Guard.ThrowIf.Argument.IsNull(serializer);
        serializer.SerializeModelId(repositoryObjectId.ModelId);
        serializer.SerializeModelObjectId(repositoryObjectId.Id);
        if (repositoryObjectId.GeneratedId is { } generatedId)
        {
            serializer.SerializeBool(true);
            serializer.SerializeUInt(generatedId);
        }
        else
        {
            serializer.SerializeBool(false);
        }
    }

    [PublicInterface]
    public static void SerializeInstanceId(this IPrimitiveSerializer serializer, InstanceId instanceId)
    {
        Guard.ThrowIf.Argument.IsNull(serializer);
        serializer.SerializeRepositoryObjectId(instanceId.DataObjectId);
        serializer.SerializeContextId(instanceId.ContextId);
    }

    [PublicInterface]
    public static void SerializeViewId(this IPrimitiveSerializer serializer, ViewId viewId)
    {
        Guard.ThrowIf.Argument.IsNull(serializer);
        serializer.SerializeInstanceId(viewId.AsUntyped());
    }

    /// <summary>
    /// Writes the path length first so the reader can size its array, then each id in forward
    /// order. An empty path writes only 0.
    /// </summary>
    private static void SerializeContextId(this IPrimitiveSerializer serializer, InstanceContextId contextId)
    {
        serializer.SerializeInt(contextId.RootPathId.Length);
        foreach (var id in contextId.RootPathId.Forward())
        {
            serializer.SerializeRepositoryObjectId(id);
        }
    }

    private static void SerializeModelObjectId(this IPrimitiveSerializer serializer, ModelObjectId modelObjectId) =>
        serializer.SerializeGuid(modelObjectId.ToGuid());

    [PublicInterface]
    public static RepositoryObjectId DeserializeRepositoryObjectId(this IPrimitiveSerializer serializer)
    {
        Guard.ThrowIf.Argument.IsNull(serializer);
        var modelId = serializer.DeserializeModelId();
        return serializer.DeserializeRepositoryObjectIdWithModel(modelId);
    }

    /// <summary>
    /// Reads everything that follows the model guid. This lets callers that already hold the model,
    /// such as DeserializeInstanceIdWithModel, skip that guid in the stream.
    /// </summary>
    private static RepositoryObjectId DeserializeRepositoryObjectIdWithModel(this IPrimitiveSerializer serializer,
        ModelId modelId)
    {
        var id = serializer.DeserializeModelObjectId();
        // A false flag means no generated id follows, so nothing more is read for this id.
        if (!serializer.DeserializeBool())
        {
            return new RepositoryObjectId(modelId, id);
        }

        var generatedId = (uint?)serializer.DeserializeUInt();
        return new RepositoryObjectId(modelId, id, generatedId);
    }

    private static ModelObjectId DeserializeModelObjectId(this IPrimitiveSerializer serializer) =>
        new ModelObjectId(serializer.DeserializeGuid());

    [PublicInterface]
    public static InstanceId DeserializeInstanceId(this IPrimitiveSerializer serializer)
    {
        Guard.ThrowIf.Argument.IsNull(serializer);
        // Reads the full repository object id, model guid included, and then the context path.
        var dataObjectId = serializer.DeserializeRepositoryObjectId();
        var contextId = serializer.DeserializeContextId();
        return new InstanceId(dataObjectId, contextId);
    }

    [PublicInterface]
    public static InstanceId DeserializeInstanceIdWithModel(this IPrimitiveSerializer serializer, ModelId modelId)
    {
        Guard.ThrowIf.Argument.IsNull(serializer);
        var dataObjectId = serializer.DeserializeRepositoryObjectIdWithModel(modelId);
        var contextId = serializer.DeserializeContextId();
        return new InstanceId(dataObjectId, contextId);
    }

    [PublicInterface]
    public static ViewId DeserializeViewId(this IPrimitiveSerializer serializer)
    {
        Guard.ThrowIf.Argument.IsNull(serializer);
        // Reads the untyped instance id written by SerializeViewId and wraps it as a view id.
        var nodeId = serializer.DeserializeInstanceId();
        return new ViewId(nodeId);
    }

    /// <summary>
    /// Reads the count written by SerializeContextId and then that many full repository object ids.
    /// A negative count fails when the array is created.
    /// </summary>
    private static InstanceContextId DeserializeContextId(this IPrimitiveSerializer serializer)
    {
        var length = serializer.DeserializeInt();
        var handles = new RepositoryObjectId[length];
        for (int i = 0; i < length; i++)
        {
            handles[i] = serializer.DeserializeRepositoryObjectId();
        }

        var rootPath = new ContextPath(handles);
        return new InstanceContextId(in rootPath);
    }

    [PublicInterface]
    public static void SerializeDataFieldId(this IDataStream serializer, DataFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
        Guard.ThrowIf.Argument.IsNull(serializer);
        ((IPrimitiveSerializer)serializer).SerializeString((string)fieldId);
    }

    [PublicInterface]
    public static DataValueFieldId DeserializeDataValueFieldId(this IDataStream serializer)
    {
        Guard.ThrowIf.Argument.IsNull(serializer);
        return new DataValueFieldId(((IPrimitiveSerializer)serializer).DeserializeString());
    }

    [PublicInterface]
    public static DataReferenceFieldId DeserializeDataReferenceFieldId(this IDataStream serializer)
    {
        Guard.ThrowIf.Argument.IsNull(serializer);
        return new DataReferenceFieldId(((IPrimitiveSerializer)serializer).DeserializeString());
    }

    [PublicInterface]
    public static DataReferenceDictionaryFieldId DeserializeDataReferenceDictionaryFieldId(this IDataStream serializer)
    {
        Guard.ThrowIf.Argument.IsNull(serializer);
        return new DataReferenceDictionaryFieldId(((IPrimitiveSerializer)serializer).DeserializeString());
    }

    [PublicInterface]
    public static DataReferenceCollectionFieldId DeserializeDataReferenceCollectionFieldId(this IDataStream serializer)
    {
        Guard.ThrowIf.Argument.IsNull(serializer);
        return new DataReferenceCollectionFieldId(((IPrimitiveSerializer)serializer).DeserializeString());
    }

    [PublicInterface]
    public static void SerializeDataTypeId(this IDataStream serializer, DataTypeId typeId)
    {
        Guard.ThrowIf.Argument.IsNull(typeId);
        Guard.ThrowIf.Argument.IsNull(serializer);
        ((IPrimitiveSerializer)serializer).SerializeString((string)typeId);
    }

    [PublicInterface]
    public static DataTypeId DeserializeDataTypeId(this IDataStream serializer)
    {
        Guard.ThrowIf.Argument.IsNull(serializer);
        return new DataTypeId(((IPrimitiveSerializer)serializer).DeserializeString());
    }

    [PublicInterface]
    public static void SerializeInstanceFieldId(this IDataStream serializer, InstanceFieldId instanceFieldId)
    {
        Guard.ThrowIf.Argument.IsNull(serializer);
        serializer.SerializeDataFieldId(instanceFieldId.DataFieldId);
        serializer.SerializeRepositoryObjectId(instanceFieldId.FamilyId.DataObjectId);
        var ids = instanceFieldId.FamilyId.ContextId.RootPathId;
        var count = ids.Length;
        ((IPrimitiveSerializer)serializer).SerializeInt(count);
        foreach (var id in ids.Forward())
        {
            serializer.SerializeRepositoryObjectId(id);
        }
    }

    [PublicInterface]
    public static InstanceFieldId DeserializeInstanceFieldId(this IDataStream serializer)
    {
        Guard.ThrowIf.Argument.IsNull(serializer);
        var fieldId = serializer.DeserializeDataValueFieldId();
        var dataObjectId = serializer.DeserializeRepositoryObjectId();
        var length = ((IPrimitiveSerializer)serializer).DeserializeInt();
        var repositoryObjectIds = new RepositoryObjectId[length];
        for (var i = 0; i < length; i++)
        {
            repositoryObjectIds[i] = serializer.DeserializeRepositoryObjectId();
        }

        // Rebuilds the family from the object id and the context path, then pairs it with the
        // field id.
        var familyId = new FamilyId(dataObjectId, new InstanceContextId(new ContextPath(repositoryObjectIds)));
        return new InstanceFieldId(familyId, fieldId);
    }

    [PublicInterface]
    public static void SerializeTypeDefinitionId(this IDataStream serializer, TypeDefinitionId typeDefinitionId)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionId);
        Guard.ThrowIf.Argument.IsNull(serializer);
        var guids = typeDefinitionId.ToGuids();
        ((IPrimitiveSerializer)serializer).SerializeInt(guids.Count);
        foreach (var guid in guids)
        {
            ((IPrimitiveSerializer)serializer).SerializeGuid(guid);
        }
    }

    [PublicInterface]
    public static TypeDefinitionId DeserializeTypeDefinitionId(this IDataStream serializer)
    {
        Guard.ThrowIf.Argument.IsNull(serializer);
        // The count pre-sizes the list, so a negative count makes the List constructor throw
        // before anything else is read.
        var count = ((IPrimitiveSerializer)serializer).DeserializeInt();
        var guids = new List<Guid>(count);
        for (var i = 0; i < count; i++)
        {
            guids.Add(((IPrimitiveSerializer)serializer).DeserializeGuid());
        }

        return new TypeDefinitionId(guids);
    }
}
