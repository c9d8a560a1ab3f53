/*
 * Tree node for one floor whose children are room contour items. Its Name holds the floor index as
 * text, which EtModelNet matches to find the floor, and its caption reads e.g. "Этаж: 3". When a
 * room is removed and no rooms remain, the floor takes itself out of its parent building's floors.
 */
using System.Collections.Generic;
using System.Drawing;
using Galmeria.Acad;
using Galmeria.Common.Nets;
using Galmeria.Electrica;
using Galmeria.SCS;
using Galmeria.SCS.RoomServices;
using Galmeria.Studio.Tree;

namespace Galmeria.Et
{
    /// <summary>
    /// Этаж, тип записи дерева
    /// </summary>
    class FloorItem : ItemComposite
    {
        private int _floorIndex;

        public FloorItem(int floorIndex)
        {
            _floorIndex = floorIndex;
            Name = floorIndex.ToString();
            Text = string.Format("Этаж: {0}", floorIndex);
            // Subscribed in the constructor so every removal from the room collection is seen.
            Children.CollectionChanged += OnChildrenCollectionChanged;
        }

        private void OnChildrenCollectionChanged(object sender, ItemCollectionChangeEventArgs e)
        {
            if (e.Action == ItemCollectionChangeAction.Remove && Rooms.Count == 0)
            {
                // Building is the parent cast to BuildingItem, so the floor must already sit under
                // a building when its last room goes.
                Building.Floors.Remove(this);
            }
        }
        
        /// <exclude/>
        protected override IItemCollection<IItem> CreateItemCollection()
        {
            return new ItemCollection<RoomContourItem>(this);
        }

        /// <summary>
        /// Здание
        /// </summary>
        public BuildingItem Building
        {
            get { return Parent as BuildingItem; }
        }

        /// <summary>
        /// Комнаты
        /// </summary>
        public ItemCollection<RoomContourItem> Rooms
        {
            get { return Children as ItemCollection<RoomContourItem>; }
        }

        /// <summary>
        /// Индекс этажа
        /// </summary>
        public int FloorIndex
        {
            get { return _floorIndex; }
        }

        /// <exclude/>
        public override System.Enum Image
        {
            get { return Galmeria.ObjectLib.WireCommon.Images.Floor; }
        }
    }
}
