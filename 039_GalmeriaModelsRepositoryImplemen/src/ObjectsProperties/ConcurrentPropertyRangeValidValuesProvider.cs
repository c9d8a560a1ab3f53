/*
 * Keeps per-field range-value overrides in a concurrent dictionary, one instance per application
 * lifetime scope. Reads return a stored override when one exists and otherwise fall back to the
 * range values that the property description defines. Writes store the override and then publish
 * an InstancePropertyChangedEventArgs under the IFamily type, unless the stored value already
 * equals the new one.
 */
using System;
using System.Collections.Concurrent;
using Galmeria.CommonValueObjects;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.EventBroker;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Events;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.ObjectsProperties;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentPropertyRangeValidValuesProvider : IConcurrentPropertyRangeValidValuesProvider
{
    /// <summary>
    /// Overrides keyed by field id; entries are only added or replaced here, never removed.
    /// </summary>
    private readonly ConcurrentDictionary<InstanceFieldId, RangeValues> _ranges = new();

    private readonly IConcurrentEventPublisher _eventPublisher;

    public ConcurrentPropertyRangeValidValuesProvider(IConcurrentEventPublisher eventPublisher)
    {
        ThrowIf.Argument.IsNull(eventPublisher);

        _eventPublisher = eventPublisher;
    }

    public RangeValues GetRangeValidValues(IReadOnlyPropertyInstance propertyInstance)
    {
        ThrowIf.Argument.IsNull(propertyInstance);

        if (_ranges.TryGetValue(propertyInstance.FieldId, out var ranges))
        {
            return ranges;
        }

        // The fallback is not cached, so each call without an override builds a new RangeValues
        // from the description.
        var rangeValues = propertyInstance.PropertyDescription.RangeValidValues;
        // An empty defined list yields the shared Empty value instead of a new object.
        return rangeValues.Count > 0 ? new RangeValues(rangeValues) : RangeValues.Empty;
    }

    public void SetRangeValidValues(InstanceFieldId fieldId, RangeValues values)
    {
        ThrowIf.Argument.IsNull(values);

        // An equal value returns early, so setting the same ranges again publishes no change
        // event.
        if (_ranges.TryGetValue(fieldId, out var currentRangeValues) && currentRangeValues.Equals(values))
        {
            return;
        }

        _ranges[fieldId] = values;
        // Publishing after the store means handlers that call GetRangeValidValues already see the
        // new value.
        _eventPublisher.Publish(typeof(IFamily), new InstancePropertyChangedEventArgs(fieldId));
    }
}
