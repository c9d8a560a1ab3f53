using System.Collections.Generic;
using System.Linq;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    /// <summary>
    /// The enumerations of a data assembly (its EnumItem children); it bears the assembly's name,
    /// text and description.
    /// </summary>
    class EnumsItem : ItemComposite
    {
        public EnumsItem()
        {
            Image = Platform.Images.MprCls;
        }

        /// <summary>The enumerations, in order.</summary>
        public IEnumerable<EnumItem> GetEnums()
        {
            return Children.OfType<EnumItem>();
        }
    }
}
