/*
 * A DocumentCommand subclass whose only member is its override of Do.
 */
using System;

namespace Galmeria.Studio.Commands
{
    public class CopyCommand : DocumentCommand
    {
        public override void Do()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
