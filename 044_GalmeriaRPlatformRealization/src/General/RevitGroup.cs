/*
 * Wraps a Revit group to report its members and to dissolve it, converting Revit element ids to
 * Galmeria ids on the way out.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    public sealed class RevitGroup : RevitElement, IRevitGroup
    {
        private readonly Group _group;


        public RevitGroup(Group group) : base(group)
        {
            Guard.ThrowIf.Argument.IsNull(group, nameof(group));

            _group = group;
        }


        public IEnumerable<RevitElementId> GetMemberIds()
        {
            return _group.GetMemberIds().Select(id => id.ToGalmeriaId());
        }


        public IEnumerable<RevitElementId> UngroupMembers()
        {
            // The ungroup itself happens when this method is called; only the id conversion is
            // deferred until the result is enumerated.
            return _group.UngroupMembers().Select(id => id.ToGalmeriaId());
        }
    }
}
