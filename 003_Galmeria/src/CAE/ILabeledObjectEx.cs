/*
 * Extends ILabeledObject with a read-only MarkVariantId string.
 */
using System;

namespace Galmeria.CAE
{
    public interface ILabeledObjectEx : ILabeledObject
    {
        String MarkVariantId { get;}             
    }
}
