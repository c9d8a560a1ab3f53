/*
 * Maps instance ids to reimport strategies and can hold a default strategy. The public constructor
 * sets only the default and leaves the dictionary empty. Builder fills the dictionary and leaves
 * the default null. Empty has neither.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;

namespace Galmeria.Cloning.Data;

public sealed class ReimportStrategyMap
{
    public static readonly ReimportStrategyMap Empty = new ReimportStrategyMap(ConstantDictionary<InstanceId, ReimportStrategy>.Empty);

    private readonly ConstantDictionary<InstanceId, ReimportStrategy> _dictionary;
    private readonly ReimportStrategy? _defaultStrategy;

    public ReimportStrategyMap(ReimportStrategy defaultStrategy)
        : this(ConstantDictionary<InstanceId, ReimportStrategy>.Empty) =>
        _defaultStrategy = defaultStrategy;

    private ReimportStrategyMap(ConstantDictionary<InstanceId, ReimportStrategy> dictionary) => _dictionary = dictionary;

    public sealed class Builder
    {
        private readonly Dictionary<InstanceId, ReimportStrategy> _dictionary = new Dictionary<InstanceId, ReimportStrategy>();

        public ReimportStrategyMap Build() => new ReimportStrategyMap(_dictionary.ToConstantDictionary());

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the same instance id is added twice.
        /// </summary>
        public void AddStrategy(InstanceId instanceId, ReimportStrategy reimportStrategy) => _dictionary.Add(instanceId, reimportStrategy);
    }
}

public enum ReimportStrategy
{
    CleanReimport,
    RestoreDeprecated,
}
