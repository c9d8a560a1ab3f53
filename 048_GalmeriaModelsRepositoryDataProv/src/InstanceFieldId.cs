using System.ComponentModel;

namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// Id of a value field of a family instance.
/// </summary>
public readonly struct InstanceFieldId : IEquatable<InstanceFieldId>
{
    public static readonly InstanceFieldId Empty = new(FamilyId.Empty, DataValueFieldId.Empty);

    public InstanceFieldId(FamilyId familyId, DataValueFieldId dataFieldId)
    {
        Guard.ThrowIf.Argument.IsNull(dataFieldId);

        FamilyId = familyId;
        DataFieldId = dataFieldId;
    }

    public FamilyId FamilyId { get; }

    public DataValueFieldId DataFieldId { get; }

    public bool Equals(InstanceFieldId other) => FamilyId.Equals(other.FamilyId) && Equals(DataFieldId, other.DataFieldId);

    public override bool Equals(object? obj) => obj is InstanceFieldId id && Equals(id);

    public override int GetHashCode() => HashHelpers.Combine(FamilyId.GetHashCode(), DataFieldId?.GetHashCode() ?? 0);

    public static bool operator ==(InstanceFieldId left, InstanceFieldId right) => left.Equals(right);

    public static bool operator !=(InstanceFieldId left, InstanceFieldId right) => !left.Equals(right);

    [Localizable(false)]
    public override string ToString() => $"{FamilyId}: {DataFieldId}";

    /// <summary>
    /// The same field in each context the family passes through on its way up: from the empty context
    /// (where the family is defined) through the growing tails of the context path to the field itself.
    /// </summary>
    public RootPath GetRootPath() => new(this, 0);

    /// <summary>
    /// The fields of <see cref="GetRootPath"/>, from the given depth on.
    /// </summary>
    public readonly struct RootPath : IEnumerable<InstanceFieldId>
    {
        private readonly InstanceFieldId _fieldId;
        private readonly int _start;

        internal RootPath(InstanceFieldId fieldId, int start)
        {
            _fieldId = fieldId;
            _start = start;
        }

        public RootPath Skip(int count) => new(_fieldId, Math.Min(_start + count, _fieldId.FamilyId.ContextId.Length + 1));

        public IEnumerator<InstanceFieldId> GetEnumerator()
        {
            var path = _fieldId.FamilyId.ContextId.RootPathId;
            for (var depth = _start; depth <= path.Length; depth++)
            {
                var contextId = new InstanceContextId(path.Skip(path.Length - depth));
                yield return new InstanceFieldId(new FamilyId(_fieldId.FamilyId.DataObjectId, contextId), _fieldId.DataFieldId);
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
