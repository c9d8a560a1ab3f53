/*
 * Product codes with explicit values; only DKS, valued 100, carries a Description.
 */
using System.ComponentModel;

namespace Galmeria.Data
{
    public enum ProductCode
    {
        NONE = 0,

        [Description("DKS")]
        DKS = 100
    }
}
