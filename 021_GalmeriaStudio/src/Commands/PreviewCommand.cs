/*
 * Declares a document command whose Do override throws an exception on every call.
 */
using System;

namespace Galmeria.Studio.Commands
{
    public class PreviewCommand : DocumentCommand
    {
        public override void Do()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
