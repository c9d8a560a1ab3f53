using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// Id of a product. Explicit layout with a single field at offset 0, so the struct has the same layout as InstanceId.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public readonly struct ProductId : IEquatable<ProductId>
{
    public static readonly ProductId Empty = new(InstanceId.Empty);

    [FieldOffset(0)] private readonly InstanceId _value;

    public ProductId(RepositoryObjectId dataObjectId)
    {
        Guard.ThrowIf.Argument.IsNull(dataObjectId, nameof(dataObjectId));

        _value = new(dataObjectId);
    }

    /// <summary>
    ///     Do not use for custom ID instance creation
    /// </summary>
    /// <param name="value">Mutable instance id</param>
    public ProductId(in InstanceId value)
    {
        _value = value;
    }

    public ProductId(RepositoryObjectId dataObjectId, InstanceContextId contextId)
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

    public ModelId ModelId
        => _value.DataObjectId.ModelId;

    public uint? GeneratedId
        => _value.DataObjectId.GeneratedId;

    public RepositoryObjectId RepositoryObjectId
        => _value.DataObjectId;

    /// <summary>
    /// Compares the object ids in the model only, whatever the model and context.
    /// </summary>
    public bool EqualsByModelObjectId(ProductId other)
        => _value.DataObjectId.Id.Equals(other._value.DataObjectId.Id);

    public ProductInstanceId GetBottomInstanceId()
    {
        var untyped = _value.GetBottomInstanceId();
        return new(in untyped);
    }

    /// <summary>
    /// Returns a new id and leaves this one as it was; the struct is readonly.
    /// </summary>
    public ProductId AppendToTop(InstanceContextId contextId)
    {
        Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));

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

    public bool Equals(ProductId other) => _value.Equals(other._value);

    public override bool Equals(object? obj)
    {
        return obj is ProductId id && Equals(id);
    }

    public override int GetHashCode()
    {
        return _value.GetHashCode();
    }

    public static bool operator ==(ProductId left, ProductId right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(ProductId left, ProductId right)
    {
        return !(left == right);
    }

    [Localizable(false)]
    public override string ToString()
    {
        return _value.ToString();
    }
}
