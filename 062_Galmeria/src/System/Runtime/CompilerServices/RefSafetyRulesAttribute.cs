#pragma warning disable 108, 649, 1570, 1584, 1591, 1712, 8600, 8601, 8602, 8603, 8618, 8625, 8632, 8653, 8765, 8767
namespace System.Runtime.CompilerServices;

using System;

/// <summary>
/// Records the version of the ref safety rules used to compile this assembly.
/// </summary>
[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
internal sealed partial class RefSafetyRulesAttribute : Attribute
{
  /// <summary>
  /// Applied by the compiler itself, which passes the rules version in x.
  /// </summary>
  public RefSafetyRulesAttribute(int x) =>
    Version = x;
}
