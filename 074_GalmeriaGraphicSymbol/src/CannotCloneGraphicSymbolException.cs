/*
 * Exception carrying the names of graphic symbols that could not be copied during a clone, exposed
 * through FailedToCopyGraphicSymbols. Both constructors validate the list the same way; only the
 * first sets a custom message, and the second keeps the base Exception message.
 */
using Galmeria.Collections.WriteProtected.Constant.List;
using System;

namespace Galmeria.GraphicSymbol
{
    public sealed class CannotCloneGraphicSymbolException : Exception
    {
        public CannotCloneGraphicSymbolException(string message,
                                                 ConstantList<string> failedToCopyGraphicSymbols)
            : base(message)
        {
            // Rejects a list whose IsValid reports false, so the property never holds an
            // uninitialized struct.
            Guard.ThrowIf.Argument.IsStructNotInitialized(failedToCopyGraphicSymbols.IsValid,
                                                          nameof(failedToCopyGraphicSymbols));

            FailedToCopyGraphicSymbols = failedToCopyGraphicSymbols;
        }

        public CannotCloneGraphicSymbolException(ConstantList<string> failedToCopyGraphicSymbols)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(failedToCopyGraphicSymbols.IsValid,
                                                          nameof(failedToCopyGraphicSymbols));

            FailedToCopyGraphicSymbols = failedToCopyGraphicSymbols;
        }

        public ConstantList<string> FailedToCopyGraphicSymbols { get; }
    }
}
