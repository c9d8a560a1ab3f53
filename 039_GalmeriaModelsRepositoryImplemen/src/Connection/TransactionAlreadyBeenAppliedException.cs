/*
 * Defines a sealed, serializable exception that adds no message or data of its own.
 */
using System;

namespace Galmeria.ModelsRepository.Implementation.Connection
{
    [Serializable]
    public sealed class TransactionAlreadyBeenAppliedException : Exception
    {
        public TransactionAlreadyBeenAppliedException()
        {
        }
    }
}
