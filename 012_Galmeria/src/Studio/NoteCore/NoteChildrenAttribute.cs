/*
 * Attribute carrying a Type through its settable ChildrenType property.
 */
using System;

namespace Galmeria.Studio.NoteCore
{
    public class NoteChildrenAttribute: Attribute
    {
        public Type ChildrenType { get; set; }
    }
}
