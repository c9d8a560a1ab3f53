/*
 * Declares a serializable composite tree item that adds no members to ItemComposite.
 */
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

using Galmeria.Reflection;
using Galmeria.Design;
using Galmeria.Platform;

namespace Galmeria.Studio.DocCore
{
    [ItemSerializable]
    public class PatternDocumnetRecordListItem : ItemComposite
    {
        public PatternDocumnetRecordListItem()
        {
        }
    }
}
