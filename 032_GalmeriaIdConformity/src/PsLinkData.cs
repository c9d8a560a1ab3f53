/*
 * Holds a cache keyed by two strings that leads to lists of element ids, plus one group element
 * id.
 */
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.IdConformity
{
    public sealed class PsLinkData
    {
        public Dictionary<string, Dictionary<string, List<RevitElementId>>> IdConformityCaches { get; set; }
        public RevitElementId GroupId { get; set; }
    }
}
