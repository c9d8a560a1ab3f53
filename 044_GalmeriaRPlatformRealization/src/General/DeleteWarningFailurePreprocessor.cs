/*
 * Implements Revit's IFailuresPreprocessor. For each failure message in a transaction, it deletes
 * the message when its definition id is in the set given to the constructor. It then writes the
 * forced modal handling flag into the accessor's handling options and returns Continue.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Galmeria.RPlatform.Realization.General
{
    public sealed class DeleteWarningFailurePreprocessor : IFailuresPreprocessor
    {
        private readonly IEnumerable<FailureDefinitionId> _definitionIds;
        private readonly bool _forcedModalHandling;

        public DeleteWarningFailurePreprocessor(IEnumerable<FailureDefinitionId> definitionIds,
            bool forcedModalHandling)
        {
            Guard.ThrowIf.Argument.IsNull(definitionIds, nameof(definitionIds));

            _definitionIds = definitionIds;
            _forcedModalHandling = forcedModalHandling;
        }

        public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            foreach (var message in failuresAccessor.GetFailureMessages())
            {
                var failureId = message.GetFailureDefinitionId();

                // The id set is enumerated again for every message, so a deferred sequence passed
                // in is re-evaluated each time.
                if (_definitionIds.Any(id => id == failureId))
                {
                    failuresAccessor.DeleteWarning(message);
                }
            }

            // The options are read, changed and written back through SetFailureHandlingOptions so
            // that the flag reaches Revit.
            var failureHandlingOptions = failuresAccessor.GetFailureHandlingOptions();

            failureHandlingOptions.SetForcedModalHandling(_forcedModalHandling);

            failuresAccessor.SetFailureHandlingOptions(failureHandlingOptions);

            return FailureProcessingResult.Continue;
        }
    }
}
