/*
 * Defines a group element: GetMemberIds lists its members, and UngroupMembers returns a sequence
 * of ids.
 */
using System.Collections.Generic;

namespace Galmeria.RBim.RPlatform.General {

    public interface IRevitGroup : IRevitElement, System.IEquatable<IRevitElement> {
        IEnumerable<RevitElementId> GetMemberIds();
        IEnumerable<RevitElementId> UngroupMembers();
    }
}
