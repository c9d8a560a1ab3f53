using System;

namespace Galmeria.Studio.Expressions
{
    /// <summary>
    /// An <see cref="Exception"/> that is thrown when a fatal error has
    /// occurred.
    /// </summary>
    public class FatalErrorException : Exception
    {
        /// <summary>
        /// The message is passed unchanged to the base Exception.
        /// </summary>
        public FatalErrorException(string m) : base(m)
        {
        }
    }
}
