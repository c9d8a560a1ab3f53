/*
 * Exception type for performance-counter failures, built only on the base Exception constructors.
 */
using System;

namespace Galmeria.Studio.Utils
{
	[Serializable]
	public class PerformanceCounterException : Exception
	{
		public PerformanceCounterException()
		{
		}

		public PerformanceCounterException(string message)
			: base(message)
		{
		}

		public PerformanceCounterException(string message, Exception inner)
			: base(message, inner)
		{
		}

		/// <summary>
		/// Serialization constructor, so a serialized instance can be rebuilt with its message and
		/// inner exception.
		/// </summary>
		protected PerformanceCounterException(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
