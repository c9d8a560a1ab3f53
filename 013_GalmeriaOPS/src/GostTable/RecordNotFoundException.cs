/*
 * An exception that carries only a message, thrown by LinearTable when a lookup finds no matching
 * record.
 */
using System;

namespace Galmeria.OPS.GostTable
{
    public sealed class RecordNotFoundException : Exception
    {
        public RecordNotFoundException(string msg) : base(msg) {}
    }
}
