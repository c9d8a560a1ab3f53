/*
 * Event data for one key of a reference dictionary field being set or cleared. A null referenced
 * identifier encodes removal, and a present one is the key's new target.
 */
using System;
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.DataProvider.Events;

public sealed class ReferenceDictionaryFieldItemChangedEventArgs : EventArgs
{
  /// <summary>
  /// ItemWasRemoved and ItemWasSet are both derived from whether this field is null, so exactly one
  /// of them is true.
  /// </summary>
  private readonly InstanceId? _referencedId;

  [PublicInterface]
  public InstanceId DictionaryOwnerId { get; }

  [PublicInterface]
  public DataReferenceDictionaryFieldId FieldId { get; }

  [PublicInterface]
  public object Key { get; }

  [PublicInterface]
  public bool ItemWasRemoved => _referencedId == null;

  [PublicInterface]
  public bool ItemWasSet => _referencedId != null;

  /// <summary>
  /// Throws InvalidOperationException when the item was removed, so check ItemWasSet before calling
  /// it.
  /// </summary>
  [PublicInterface]
  public InstanceId GetNewReferencedId()
  {
    if (_referencedId == null)
    {
      throw new InvalidOperationException("Item was removed");
    }

    return _referencedId.Value;
  }

  /// <summary>
  /// The key and the field are null-checked. The owner identifier and the nullable referenced
  /// identifier are stored unchecked.
  /// </summary>
  public ReferenceDictionaryFieldItemChangedEventArgs(InstanceId dictionaryOwnerId,
    DataReferenceDictionaryFieldId fieldId,
    object key,
    InstanceId? referencedId)
  {
    Guard.ThrowIf.Argument.IsNull(key);
    Guard.ThrowIf.Argument.IsNull(fieldId);
    DictionaryOwnerId = dictionaryOwnerId;
    FieldId = fieldId;
    Key = key;
    _referencedId = referencedId;
  }
}
