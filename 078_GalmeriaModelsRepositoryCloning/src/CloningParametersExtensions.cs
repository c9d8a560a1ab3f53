/*
 * Stores and reads a ReimportStrategyMap inside a CloningParameters bag under one fixed string
 * key, so both methods agree on where the map lives.
 */
using Galmeria.Cloning.Data;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.Objects;
using Guard;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.Cloning
{
    public static class CloningParametersExtensions
    {
        private const string Key = "ReimportStrategyMap";

        public static ReimportStrategyMap GetReimportStrategyMap(this CloningParameters cloningParameters)
        {
            ThrowIf.Argument.IsNull(cloningParameters);

            // A missing entry yields ReimportStrategyMap.Empty rather than null, so callers can
            // use the result without a null check.
            return cloningParameters.TryGetParameter(Key, out ReimportStrategyMap? map)
                       ? map
                       : ReimportStrategyMap.Empty;
        }

        public static CloningParameters WithReimportStrategyMap(this CloningParameters cloningParameters,
                                                                ReimportStrategyMap reimportStrategyMap)
        {
            ThrowIf.Argument.IsNull(cloningParameters);
            ThrowIf.Argument.IsNull(reimportStrategyMap);

            cloningParameters.SetParameter(Key, reimportStrategyMap);
            // Returns the same instance it changed, not a copy, which lets calls be chained.
            return cloningParameters;
        }
    }
}
