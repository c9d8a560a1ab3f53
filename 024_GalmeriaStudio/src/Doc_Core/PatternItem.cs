/*
 * Tree node that wraps a DocSubPatternAttribute and shows that attribute's Text as its own label,
 * falling back to the base ItemComposite text when the attribute is null.
 */
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Doc_Core
{
    class PatternItem :ItemComposite
    {
        public PatternItem(DocSubPatternAttribute docSubPatternAttribute)
        {
            DocSubPatternAttribute = docSubPatternAttribute;
        }

        #region DocSubPatternAttribute Property Implementation

        /// <summary>
        /// Settable, so replacing the attribute changes the label the node reports.
        /// </summary>
        public DocSubPatternAttribute DocSubPatternAttribute { get; set; }
        #endregion DocSubPatternAttribute Property Implementation

        public override string Text
        {
            get { return DocSubPatternAttribute != null ? DocSubPatternAttribute.Text.ToString() : base.Text;
            }
        }
    }
}
