/*
 * Lists three table alignments; the Enum attribute pairs each value with a Russian display label
 * for center, left edge and right edge.
 */
namespace Galmeria.Studio
{
    using Galmeria.Platform;
    using System;
    using System.Runtime.CompilerServices;

    [Galmeria.Reflection.Enum(new object[] { AcadTableAligment.CENTER_ALIGMENT, "ПО ЦЕНТРУ", AcadTableAligment.LEFT_ALIGMENT, "ПО ЛЕВОМУ КРАЮ", AcadTableAligment.RIGHT_ALIGMENT, "ПО ПРАВОМУ КРАЮ" })]
    public enum AcadTableAligment
    {
        CENTER_ALIGMENT,
        LEFT_ALIGMENT,
        RIGHT_ALIGMENT
    }
}
