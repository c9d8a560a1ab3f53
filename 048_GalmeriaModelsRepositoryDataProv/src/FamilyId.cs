/*
 * Typed family id over a single InstanceId. It forwards queries such as data object, context, top
 * object and root path elements to that InstanceId, and takes its equality, hash and text from it.
 * Operations that yield another id, such as AppendToTop and GetBottomInstanceId, get a new
 * InstanceId back and wrap it. AppendToTop wraps it as a FamilyId and GetBottomInstanceId as a
 * ProductInstanceId. The struct is readonly, so the current id is left as it was.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Galmeria.ModelsRepository.DataProvider;

[StructLayout(LayoutKind.Explicit)]
public readonly struct FamilyId : IEquatable<FamilyId>
{
    public static readonly FamilyId Empty = new(InstanceId.Empty);

    /// <summary>
    /// The sole field, at offset 0 of the explicit layout; every member reads through it.
    /// </summary>
    [FieldOffset(0)] private readonly InstanceId _value;


    public FamilyId(RepositoryObjectId dataObjectId)
    {
        Guard.ThrowIf.Argument.IsNull(dataObjectId, nameof(dataObjectId));

        _value = new(dataObjectId);
    }

    /// <summary>
    ///     Do not use for custom ID instance creation
    /// </summary>
    /// <param name="value">Mutable instance id</param>
    public FamilyId(in InstanceId value)
    {
        _value = value;
    }

    public FamilyId(RepositoryObjectId dataObjectId, InstanceContextId contextId)
    {
        Guard.ThrowIf.Argument.IsNull(dataObjectId, nameof(dataObjectId));
        Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));

        _value = new(dataObjectId, contextId);
    }

    public InstanceId AsUntyped()
    {
        return _value;
    }

    /// <summary>
    /// Walks to the top instance id and returns the ModelId of that instance's data object.
    /// </summary>
    public ModelId ProductOfTopInstance()
    {
        return _value.GetTopInstanceId().DataObjectId.ModelId;
    }

    public RepositoryObjectId GetRootPathElement(int depth)
    {
        return _value.GetRootPathElement(depth);
    }

    /// <summary>
    /// Direction matters: this asks whether this id is the base of the argument, as
    /// InstanceId.IsBaseFor decides, not the reverse.
    /// </summary>
    public bool IsBaseFor(FamilyId familyId)
    {
        return _value.IsBaseFor(familyId._value);
    }

    public bool IsEmpty
        => _value.IsEmpty();

    public bool IsContextEmpty
        => _value.ContextId.IsEmpty();

    public InstanceContextId ContextId
        => _value.ContextId;

    public RepositoryObjectId DataObjectId
        => _value.DataObjectId;

    public RepositoryObjectId TopObjectId
        => _value.TopObjectId;

    public ProductInstanceId GetBottomInstanceId()
    {
        var untyped = _value.GetBottomInstanceId();
        return new(in untyped);
    }

    public FamilyId AppendToTop(InstanceContextId contextId)
    {
        // A null context throws before the InstanceId is touched; the appended result comes back
        // as a new FamilyId.
        Guard.ThrowIf.Argument.IsNull(contextId, nameof(contextId));

        InstanceId untyped = _value.AppendToTop(contextId);
        return new(in untyped);
    }

    public bool Equals(FamilyId other) => _value.Equals(other._value);

    public override bool Equals(object? obj)
    {
        return obj is FamilyId id && Equals(id);
    }

    public override int GetHashCode()
    {
        return _value.GetHashCode();
    }

    public static bool operator ==(FamilyId left, FamilyId right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(FamilyId left, FamilyId right)
    {
        return !(left == right);
    }

    [Localizable(false)]
    public override string ToString()
    {
        return _value.ToString();
    }
}
