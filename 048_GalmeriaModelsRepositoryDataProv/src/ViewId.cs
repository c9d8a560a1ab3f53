/*
 * A typed wrapper around an InstanceId that marks the id as a view's. Every query and operation
 * forwards to the wrapped value, and results that are ids come back wrapped in their own typed
 * struct. Equality, hashing and text all use the wrapped InstanceId, so two ViewIds are equal
 * exactly when their InstanceIds are.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// Id of a view. Explicit layout with a single field at offset 0, so the struct has the same layout as InstanceId.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public readonly struct ViewId : IEquatable<ViewId>
{
    public static readonly ViewId Empty = new(InstanceId.Empty);

    [FieldOffset(0)] private readonly InstanceId _value;

    public ViewId(RepositoryObjectId dataObjectId)
    {
        Guard.ThrowIf.Argument.IsNull(dataObjectId, nameof(dataObjectId));

        _value = new(dataObjectId);
    }

    /// <summary>
    ///     Do not use for custom ID instance creation
    /// </summary>
    /// <param name="value">Mutable instance id</param>
    public ViewId(in InstanceId value)
    {
        // Takes the value as it is, without the null checks the other constructors make.
        _value = value;
    }

    public ViewId(RepositoryObjectId dataObjectId, InstanceContextId contextId)
    {
        Guard.ThrowIf.Argument.IsNull(dataObjectId, nameof(dataObjectId));
        Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));

        _value = new(dataObjectId, contextId);
    }

    public InstanceId AsUntyped()
    {
        return _value;
    }

    public bool IsEmpty
        => _value.IsEmpty();

    /// <summary>
    /// The exact negation of IsEmpty.
    /// </summary>
    public bool IsValid
        => !_value.IsEmpty();

    public bool IsContextEmpty
        => _value.ContextId.IsEmpty();

    public InstanceContextId ContextId
        => _value.ContextId;

    public RepositoryObjectId DataObjectId
        => _value.DataObjectId;

    public RepositoryObjectId TopObjectId
        => _value.TopObjectId;

    /// <summary>
    /// ModelId and GeneratedId are read from DataObjectId, not from TopObjectId.
    /// </summary>
    public ModelId ModelId
        => _value.DataObjectId.ModelId;

    public uint? GeneratedId
        => _value.DataObjectId.GeneratedId;

    public ProductInstanceId GetBottomInstanceId()
    {
        // The bottom id is rewrapped as a ProductInstanceId, not as a ViewId.
        var untyped = _value.GetBottomInstanceId();
        return new(in untyped);
    }

    public ViewId AppendToTop(InstanceContextId contextId)
    {
        Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));

        // The result is wrapped in a new ViewId instead of being stored in this one, which is
        // readonly.
        InstanceId untyped = _value.AppendToTop(contextId);
        return new(in untyped);
    }

    /// <summary>
    /// The context that this instance forms for the objects inside it.
    /// </summary>
    public InstanceContextId ToContextId()
    {
        return _value.ToContextId();
    }

    public bool Equals(ViewId other) => _value.Equals(other._value);

    public override bool Equals(object? obj)
    {
        return obj is ViewId id && Equals(id);
    }

    public override int GetHashCode()
    {
        return _value.GetHashCode();
    }

    public static bool operator ==(ViewId left, ViewId right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(ViewId left, ViewId right)
    {
        // Defined through ==, so both operators follow Equals.
        return !(left == right);
    }

    [Localizable(false)]
    public override string ToString()
    {
        return _value.ToString();
    }
}
