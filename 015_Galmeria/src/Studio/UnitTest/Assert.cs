using System;
using System.Collections;

namespace Galmeria.Studio.UnitTest
{
    /// <summary>
    /// A collection of helper classes to test various conditions within
    /// Unit tests.  If the condition being tested is met the method will
    /// silently return, otherwise an UnitTestFailedException is thrown.
    /// </summary>
    public class Assert
    {
        /// <summary>
        /// A single static slot shared by all tests, so only one test at a time receives messages.
        /// </summary>
        static IUnitTestItem _curUnitTestItem;

        /// <summary>
        /// Call this before a test runs so Message can attach output to it. Passing null stops that
        /// routing.
        /// </summary>
        public static void SetCurrentUnitTest(IUnitTestItem unitTestItem)
        {
            _curUnitTestItem = unitTestItem;
        }

        /// <summary>
        /// Verifies that two decimals are equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        public static void AreEqual(decimal expected, decimal actual)
        {
            if (expected != actual)
            {
                // Both values go into the failure text through ToString, which uses the current
                // culture.
                throw new UnitTestFailedException(expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two ints are equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        public static void AreEqual(int expected, int actual)
        {
            if (expected != actual)
            {
                throw new UnitTestFailedException(expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two longs are equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        public static void AreEqual(long expected, long actual)
        {
            if (expected != actual)
            {
                throw new UnitTestFailedException(expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two objects are equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        public static void AreEqual(object expected, object actual)
        {
            // Equals is called on expected, and ToString on both when the check fails, so both
            // arguments must be non-null.
            if (!expected.Equals(actual))
            {
                throw new UnitTestFailedException(expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two doubles are equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        /// <param name="delta">The maximum difference.</param>
        public static void AreEqual(double expected, double actual, double delta)
        {
            // The tolerance is inclusive. For example, 10.0 against 10.5 passes with delta 0.5 and
            // fails with delta 0.4.
            if (Math.Abs(expected - actual) > delta)
            {
                throw new UnitTestFailedException(expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two ints are equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        /// <param name="message">A custom error message.</param>
        public static void AreEqual(int expected, int actual, string message)
        {
            if (expected != actual)
            {
                // The message overloads pass the custom text first, ahead of the expected and
                // actual strings.
                throw new UnitTestFailedException(message, expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two longs are equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        /// <param name="message">A custom error message.</param>
        public static void AreEqual(long expected, long actual, string message)
        {
            if (expected != actual)
            {
                throw new UnitTestFailedException(message, expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two objects are equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        /// <param name="message">A custom error message.</param>
        public static void AreEqual(object expected, object actual, string message)
        {
            if (!expected.Equals(actual))
            {
                throw new UnitTestFailedException(message, expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two doubles are equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        /// <param name="message">A custom error message.</param>
        public static void AreEqual(double expected, double actual, string message)
        {
            // This is an exact comparison with no tolerance. NaN never equals itself, so a NaN
            // expected always fails here.
            if (expected != actual)
            {
                throw new UnitTestFailedException(message, expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two doubles are equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        /// <param name="delta">The maximum difference.</param>
        /// <param name="message">A custom error message.</param>
        public static void AreEqual(double expected, double actual, double delta, string message)
        {
            // Same inclusive tolerance as the overload without a message.
            if (Math.Abs(expected - actual) > delta)
            {
                throw new UnitTestFailedException(message, expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two decimals are not equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        public static void AreNotEqual(decimal expected, decimal actual)
        {
            if (expected == actual)
            {
                // Concatenation turns expected into text, so a failure reads as "not 5" expected
                // against "5" actual.
                throw new UnitTestFailedException("not " + expected, actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two doubles are not equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        public static void AreNotEqual(double expected, double actual)
        {
            if (expected == actual)
            {
                throw new UnitTestFailedException("not " + expected, actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two floats are not equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        public static void AreNotEqual(float expected, float actual)
        {
            if (expected == actual)
            {
                throw new UnitTestFailedException("not " + expected, actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two ints are not equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        public static void AreNotEqual(int expected, int actual)
        {
            if (expected == actual)
            {
                throw new UnitTestFailedException("not " + expected, actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two longs are not equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        public static void AreNotEqual(long expected, long actual)
        {
            if (expected == actual)
            {
                throw new UnitTestFailedException("not " + expected, actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two objects are not equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        public static void AreNotEqual(object expected, object actual)
        {
            // expected must be non-null because Equals is called on it.
            if (expected.Equals(actual))
            {
                throw new UnitTestFailedException("not " + expected, actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two decimals are not equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        /// <param name="message">A custom error message.</param>
        public static void AreNotEqual(decimal expected, decimal actual, string message)
        {
            if (expected == actual)
            {
                // The custom message goes first, then "not " plus expected, then actual.
                throw new UnitTestFailedException(message, "not " + expected, actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two doubles are not equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        /// <param name="message">A custom error message.</param>
        public static void AreNotEqual(double expected, double actual, string message)
        {
            if (expected == actual)
            {
                throw new UnitTestFailedException(message, "not " + expected, actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two floats are not equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        /// <param name="message">A custom error message.</param>
        public static void AreNotEqual(float expected, float actual, string message)
        {
            if (expected == actual)
            {
                throw new UnitTestFailedException(message, "not " + expected, actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two ints are not equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        /// <param name="message">A custom error message.</param>
        public static void AreNotEqual(int expected, int actual, string message)
        {
            if (expected == actual)
            {
                throw new UnitTestFailedException(message, "not " + expected, actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two longs are not equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        /// <param name="message">A custom error message.</param>
        public static void AreNotEqual(long expected, long actual, string message)
        {
            if (expected == actual)
            {
                throw new UnitTestFailedException(message, "not " + expected, actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two objects are not equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        /// <param name="message">A custom error message.</param>
        public static void AreNotEqual(object expected, object actual, string message)
        {
            // expected must be non-null because Equals is called on it.
            if (expected.Equals(actual))
            {
                throw new UnitTestFailedException(message, "not " + expected, actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two objects are equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        public static void AreSame(object expected, object actual)
        {
            // Both parameters are typed object, so == compares references, not values. Value types
            // are boxed separately on each call, so AreSame(1, 1) fails. On failure both arguments
            // go through ToString and must be non-null.
            if (expected != actual)
            {
                throw new UnitTestFailedException(expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two objects are equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        /// <param name="message">A custom error message.</param>
        public static void AreSame(object expected, object actual, string message)
        {
            // Same reference comparison as the overload without a message.
            if (expected != actual)
            {
                throw new UnitTestFailedException(message, expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two objects are not equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        public static void AreNotSame(object expected, object actual)
        {
            // Passes for two equal but distinct objects; fails only when both arguments are the
            // same reference.
            if (expected == actual)
            {
                throw new UnitTestFailedException("not " + expected, actual.ToString());
            }
        }

        /// <summary>
        /// Verifies that two objects are not equal, and raises an exception if not.
        /// </summary>
        /// <param name="expected">The expected value.</param>
        /// <param name="actual">The tested / actual value.</param>
        /// <param name="message">A custom error message.</param>
        public static void AreNotSame(object expected, object actual, string message)
        {
            if (expected == actual)
            {
                throw new UnitTestFailedException(message, "not " + expected, actual.ToString());
            }
        }

        private static string ICollectionString(ICollection actual)
        {
            string actualString = "< ";
            foreach (object obj in actual)
            {
                actualString += obj + ", ";
            }
            // Drops the ", " after the last element. For {1, 2}, "< 1, 2, " becomes "< 1, 2", then
            // "< 1, 2 >".
            actualString = actualString.Remove(actualString.Length - 2);
            actualString += " >";
            return actualString;
        }

        private static bool ICollectionContains<T>(ICollection col, T expected)
        {
            foreach (object obj in col)
            {
                // Equals is called on each element with expected as the argument, so elements must
                // be non-null and their type decides equality. The scan stops at the first match.
                if (obj.Equals(expected))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Verifies that the actual collection contains the specified
        /// object, and throws an exception if it does not.
        /// </summary>
        /// <param name="expected">A expected object.</param>
        /// <param name="actual">An ICollection object.</param>
        public static void Contains(object expected, ICollection actual)
        {
            // Works with any non-generic ICollection. Only membership is checked, not position or
            // count.
            if (!ICollectionContains(actual, expected))
            {
                throw new UnitTestFailedException("collection containing " + expected, ICollectionString(actual));
            }
        }

        /// <summary>
        /// Verifies that the actual collection contains the specified
        /// object, and throws an exception if it does not.
        /// </summary>
        /// <param name="expected">A expected object.</param>
        /// <param name="actual">An ICollection object.</param>
        /// <param name="message">A custom error message.</param>
        public static void Contains(object expected, ICollection actual, string message)
        {
            if (!ICollectionContains(actual, expected))
            {
                throw new UnitTestFailedException(message, "collection containing " + expected, ICollectionString(actual));
            }
        }

        /// <summary>
        /// Verifies that the condition is false, and throws an exception if it is true.
        /// </summary>
        /// <param name="condition">A expected object.</param>
        public static void False(bool condition)
        {
            if (condition)
            {
                // The failure reports the literal strings "False" expected and "True" actual.
                throw new UnitTestFailedException("False", "True");
            }
        }

        /// <summary>
        /// Verifies that the condition is false, and throws an exception if it is true.
        /// </summary>
        /// <param name="condition">A expected object.</param>
        /// <param name="message">A custom error message.</param>
        public static void False(bool condition, string message)
        {
            if (condition)
            {
                throw new UnitTestFailedException(message, "False", "True");
            }
        }

        /// <summary>
        /// Determines whether the object can be assigned to an instance
        /// of the generic type, and throws an exception if it cannot.
        /// </summary>
        /// <param name="actual">The object to test.</param>
        public static void IsAssignableFrom<T>(object actual)
        {
            if (!actual.GetType().IsAssignableFrom(typeof(T)))
            {
                throw new UnitTestFailedException("assignable from " + typeof(T).FullName, actual.GetType().FullName);
            }
        }

        /// <summary>
        /// Verifies that the collection specified is empty, and throws an
        /// exception if the collection contains any elements.
        /// </summary>
        /// <param name="actual">The value to test.</param>
        public static void IsEmpty(ICollection actual)
        {
            // actual must be non-null, since Count is read before anything else.
            if (actual.Count != 0)
            {
                // ICollectionString is reached here only with at least one element.
                throw new UnitTestFailedException("<empty>", ICollectionString(actual));
            }
        }

        /// <summary>
        /// Verifies that the collection specified is not empty, and throws an
        /// exception if the collection contains no elements.
        /// </summary>
        /// <param name="actual">The value to test.</param>
        public static void IsNotEmpty(ICollection actual)
        {
            // An empty collection is reported by the literal "<empty>" rather than by formatting
            // the collection.
            if (actual.Count == 0)
            {
                throw new UnitTestFailedException("<not empty>", "<empty>");
            }
        }

        /// <summary>
        /// Verifies that the condition is true, and throws an exception if it is false.
        /// </summary>
        /// <param name="condition">A expected object.</param>
        public static void True(bool condition)
        {
            if (!condition)
            {
                throw new UnitTestFailedException("True", "False");
            }
        }

        /// <summary>
        /// Verifies that the condition is true, and throws an exception if it is false.
        /// </summary>
        /// <param name="condition">A expected object.</param>
        /// <param name="message">A custom error message.</param>
        public static void True(bool condition, string message)
        {
            if (!condition)
            {
                throw new UnitTestFailedException(message, "True", "False");
            }
        }

        /// <summary>
        /// Verifies that an instance is a particular type, and throws an exception if it is not.
        /// </summary>
        /// <param name="actual">The object being compared.</param>
        public static void IsInstanceOf<T>(object actual)
        {
            // Passes for an instance of T or of any type derived from or implementing T. For
            // example, IsInstanceOf<Stream>(new MemoryStream()) passes. actual must
            // be non-null.
            if (!(actual is T))
            {
                throw new UnitTestFailedException("instance of " + typeof(T).FullName, actual.GetType().FullName);
            }
        }

        /// <summary>
        /// Verifies that an object is not null, and throws an exception if it is.
        /// </summary>
        /// <param name="actual">The object to test.</param>
        public static void IsNotNull(object actual)
        {
            if (actual == null)
            {
                throw new UnitTestFailedException("not null", "null");
            }
        }

        /// <summary>
        /// Verifies that an object is not null, and throws an exception if it is.
        /// </summary>
        /// <param name="actual">The object to test.</param>
        /// <param name="message">A custom error message.</param>
        public static void IsNotNull(object actual, string message)
        {
            if (actual == null)
            {
                throw new UnitTestFailedException(message, "not null", "null");
            }
        }

        /// <summary>
        /// Verifies that an object is null, and throws an exception if it is not.
        /// </summary>
        /// <param name="actual">The object to test.</param>
        public static void IsNull(object actual)
        {
            if (actual != null)
            {
                throw new UnitTestFailedException("null", "not null");
            }
        }

        /// <summary>
        /// Verifies that an object is null, and throws an exception if it is not.
        /// </summary>
        /// <param name="actual">The object to test.</param>
        /// <param name="message">A custom error message.</param>
        public static void IsNull(object actual, string message)
        {
            if (actual != null)
            {
                throw new UnitTestFailedException(message, "null", "not null");
            }
        }

        public static void Message(TestMessage message)
        {
            // Messages are dropped silently when no test is current or the current test has no
            // message list.
            if (_curUnitTestItem == null)
                return;

            if (_curUnitTestItem.UnitTestMessages == null)
                return;
            _curUnitTestItem.UnitTestMessages.Add(message);
        }
    }
}
