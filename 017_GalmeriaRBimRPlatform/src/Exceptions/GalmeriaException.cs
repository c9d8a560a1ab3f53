/*
 * A base exception that can only be constructed through subclasses, via its protected message
 * constructor.
 */
using System;

namespace Galmeria.RBim.RPlatform.Exceptions
{
    public class GalmeriaException : Exception
    {
        protected GalmeriaException(string message) : base(message)
        {
        }
    }
}
