/*
 * Marks an assembly whose singleton types CwPlatformRegistrator registers.
 */
using System;

namespace Galmeria.Utils
{
    public class CwPlatformAssemblyAttribute : Attribute
    {
    }
}
