/*
 * Root node of the room prototype tree: it is categorized, shows the room record master image and
 * creates a child collection typed to ElRoomPrototypeRecord.
 */
using Galmeria.Studio;
using Galmeria.Studio.Tree;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Дерево планов записей комнат эл.модели
    /// </summary>
    class RoomRecordMaster:ItemComposite
    {
        public RoomRecordMaster()
        {
            IsCategorized = true;
        }

        protected override IItemCollection<IItem> CreateItemCollection()
        {
            // The typed collection is what lets ElRoomPrototypeSrv cast every child to the record
            // type.
            return new ItemCollection<ElRoomPrototypeRecord>(this);
        }

        public override System.Enum Image
        {
            get { return Galmeria.ObjectLib.WireCommon.Images.RoomRecordMaster; }
        }
    }
}
