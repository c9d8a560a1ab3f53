using System;
using Autodesk.Revit.UI;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    /// <summary>
    /// Maps a command's result to the host's result.
    /// </summary>
    internal static class ResultConverter
    {
        public static Result Convert(CommandResult commandResult)
        {
            switch (commandResult)
            {
                case CommandResult.Succeeded:
                    return Result.Succeeded;
                case CommandResult.Canceled:
                    return Result.Cancelled;
                case CommandResult.Failed:
                    return Result.Failed;
                default:
                    // A result outside the three known cases throws instead of mapping to some
                    // default host result.
                    throw new ArgumentOutOfRangeException(nameof(commandResult), commandResult, null);
            }
        }
    }
}
