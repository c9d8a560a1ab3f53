/*
 * Describes which graphic symbols an operation should skip: either a set of names or a flag
 * meaning all of them. Each public constructor chains to the private one. The parameterless one
 * skips nothing, with an empty set and the flag set to false.
 */
using System.Collections.Generic;

namespace Galmeria.GraphicSymbol
{
    public sealed class GraphicSymbolSkipParameters
    {
        public GraphicSymbolSkipParameters(IReadOnlySet<string> needToSkipGraphicSymbols)
            : this(needToSkipGraphicSymbols, false)
        {
            // This check runs after the chained constructor has stored the set, but it still
            // throws on null before the object is handed back.
            Guard.ThrowIf.Argument.IsNull(needToSkipGraphicSymbols, nameof(needToSkipGraphicSymbols));
        }

        public GraphicSymbolSkipParameters(bool areAllGraphicSymbolsNeedToSkip)
            : this(new HashSet<string>(), areAllGraphicSymbolsNeedToSkip)
        {
            AreAllGraphicSymbolsNeedToSkip = areAllGraphicSymbolsNeedToSkip;
        }

        public GraphicSymbolSkipParameters()
            : this(false)
        {
        }

        private GraphicSymbolSkipParameters(IReadOnlySet<string> needToSkipGraphicSymbols,
                                            bool areAllGraphicSymbolsNeedToSkip)
        {
            NeedToSkipGraphicSymbols = needToSkipGraphicSymbols;
            AreAllGraphicSymbolsNeedToSkip = areAllGraphicSymbolsNeedToSkip;
        }

        public IReadOnlySet<string> NeedToSkipGraphicSymbols { get; }
        public bool AreAllGraphicSymbolsNeedToSkip { get; }
    }
}
