/*
 * Marker attribute for a single method; overriding methods inherit it.
 */
using System;

namespace Galmeria.Studio.UnitTest
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class CwSetUpAttribute : Attribute
    {
    }
}
