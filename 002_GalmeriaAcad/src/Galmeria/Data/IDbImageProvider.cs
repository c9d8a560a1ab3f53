using System;

namespace Galmeria.Data
{
    /// <summary>
    /// A database record that gives its own image for the tree and the property grid.
    /// </summary>
    public interface IDbImageProvider
    {
        Enum Image { get; }
    }
}
