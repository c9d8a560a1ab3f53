/*
 * Represents one volume inside a grooming space: a child node that owns a percentage share of its
 * parent's base volume and a list of PueCableGroupEnum values laid in it. The parent
 * GroomingSpaceItem supplies the label and sibling sizes when the share is set. It also answers
 * whether a cable group already sits in some volume. SaveData copies the volume's state into a
 * ScsCanalVolume.
 */
using Galmeria.Reflection;
using Galmeria.SCS.CableGrooming;
using Galmeria.Studio.Tree;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Design;
using Galmeria.ObjectLib.WireCommon;

namespace Galmeria.SCS
{
    public sealed class GroomingVolumeItem : GroomingSpaceItem
    {
        #region Class Members

        private int _childId = 0;
        private double _volumeSize = 100;
        private List<PueCableGroupEnum> _pueCableGroups = new List<PueCableGroupEnum>();

        #endregion

        #region Constructor

        /// <summary>
        /// EMPTY is rejected with an exception, so every volume has a concrete space type.
        /// </summary>
        public GroomingVolumeItem(GroomingSpaceTypeEnum spaceType)
            : base(spaceType)
        {
            if (spaceType == GroomingSpaceTypeEnum.EMPTY)
            {
                throw new Exception("GroomingSpaceTypeEnum.EMPTY is not allowed in GroomingVolumeItem");
            }
        }

        #endregion

        #region Properties

        public int Id { get; set; }

        /// <summary>
        /// Appears in Text and ToString, hence the OnTextChanged call after each change.
        /// </summary>
        public int ChildId
        {
            get 
            { 
                return _childId; 
            }
            set 
            {
                _childId = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// The setter keeps the sum of sibling volumes at or below 100: with siblings of 30 and 50,
        /// assigning 40 stores 20. Negative values are ignored, and without a GroomingSpaceItem
        /// parent the assignment is dropped, so set it only after the item is attached. The getter
        /// reports 0 when the stored value is negative, which happens if siblings already total
        /// more than 100.
        /// </summary>
        [Property(Text = "Размер объема, %", Category = "1. Общие свойства", Description = "Размер в % от общего базового объема")]
        [PropertyOrder(102)]
        public override double VolumeSize
        {
            get 
            {
                if (_volumeSize < 0)
                    return 0;
                return _volumeSize; 
            }
            set 
            {
                if (value < 0) return;
                var parent = Parent as GroomingSpaceItem;
                if (parent == null) return;
                var volumeList = parent.GetChildren<GroomingVolumeItem>();
                double existsSize = 0;
                foreach (var  volume in volumeList)
                {
                    if (volume != this)
                        existsSize += volume.VolumeSize;
                }
                if (value > 100 - existsSize)
                    _volumeSize = 100 - existsSize;
                else
                    _volumeSize = value;
                OnTextChanged();
            }
        }

        [Property(Text = "Группы кабелей", Category = "1. Общие свойства", EditorType = typeof(SelectObjectEditor))]
        [PropertyOrder(103)]
        public List<PueCableGroupEnum> PueCableGroups
        {
            get { return _pueCableGroups; }
            set { _pueCableGroups = value; }
        }

        /// <summary>
        /// Shows the modal group editor. On OK, the existing list is cleared and refilled in place,
        /// so holders of the list see the new groups; otherwise it is left as is. The same list
        /// instance is returned either way.
        /// </summary>
        public List<PueCableGroupEnum> SelectPueCableGroups()
        {
            using (PueCableGroupsEditForm dlg = new PueCableGroupsEditForm())
            {
                dlg.SetData(_pueCableGroups);
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _pueCableGroups.Clear();
                    _pueCableGroups.AddRange(dlg.GetSelectedItems());
                    return _pueCableGroups;
                }
                else
                    return _pueCableGroups;
            }
        }

        /// <summary>
        /// Volumes share their parent's label; only a volume without a GroomingSpaceItem parent
        /// falls back to the base label.
        /// </summary>
        public override string SpaceLabel
        {
            get
            {
                var parent = Parent as GroomingSpaceItem;
                if (parent == null) return base.SpaceLabel;
                return parent.SpaceLabel;
            }
        }

        /// <summary>
        /// MULTI_LAYER is also the fallback for any other grooming type.
        /// </summary>
        public override Enum Image
        {
            get 
            {
                Images img = Images.GroomingMultiLayer;
                switch (GroomingType)
                {
                    case CableGroomingTypeEnum.SINGLE_LAYER_SAME_DIAMETER:
                        img = Images.GroomingSingleLayerSameDiameter;
                        break;
                    case CableGroomingTypeEnum.SINGLE_LAYER_WITHOUT_SPACE:
                        img = Images.GroomingSingleLayer;
                        break;
                    case CableGroomingTypeEnum.MULTI_LAYER:
                        img = Images.GroomingMultiLayer;
                        break;
                    default:
                        break;
                }
                return img;
            }
        }

        /// <summary>
        /// For example, ChildId 2, VolumeSize 40 and FillCoef 75 give "Объем 2 [Объем 40%]
        /// [Заполнение 75%]".
        /// </summary>
        public override string Text
        {
            get
            {
                return string.Format("Объем {0} [Объем {1}%] [Заполнение {2}%]", ChildId, VolumeSize, FillCoef);
            }
        }

        /// <summary>
        /// Read-only in the grid and always equal to Text; a written value is still passed on to
        /// the base.
        /// </summary>
        [Property(Text = "Обозначение", Category = "1. Общие свойства", ReadOnly = true)]
        [PropertyOrder(100)]
        public override string SpaceName
        {
            get { return Text; }
            set { base.SpaceName = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A group item whose group is already held by any volume of the parent triggers a message
        /// and is not added. A cable item always takes the parent's label as its VolumeLabel first,
        /// then adds its group only if no volume holds it yet, without a message. Both branches
        /// require Parent to be a GroomingSpaceItem.
        /// </summary>
        public override void AddCableItem(Studio.Tree.IItem item, List<ScsCanalVolume> canalVolumes)
        {
            var groupItem = item as GroomingCableGroupItem;
            if (groupItem != null)
            {
                var foundVolume = (Parent as GroomingSpaceItem).GetVolumeByPue(groupItem.PueCableGroup);
                if (foundVolume != null)
                {
                    GalvaRio.Utils.MessageBox.Show("Указанная группа уже проложена в объеме " + (Parent as GroomingSpaceItem).Text, "Прокладка кабеля", Utils.BvMessageBoxButton.OK, Utils.BvMessageBoxImage.Information);
                    return;
                }
                PueCableGroups.Add(groupItem.PueCableGroup);
            }
            var cableItem = item as CbTreeCableItem;
            if (cableItem != null)
            {
                cableItem.VolumeLabel = (Parent as GroomingSpaceItem).SpaceLabel;
                var foundVolume = (Parent as GroomingSpaceItem).GetVolumeByPue(cableItem.PueCableGroup);
                if (foundVolume != null)
                    return;
                PueCableGroups.Add(cableItem.PueCableGroup);
            }
        }

        /// <summary>
        /// Clears the target's groups before copying, so repeated saves do not duplicate them;
        /// groups are stored as their int values.
        /// </summary>
        public void SaveData(ScsCanalVolume canalVolume)
        {
            canalVolume.Label = this.SpaceLabel;
            canalVolume.Id = Id;
            canalVolume.PueCableGroups.Clear();
            foreach (var pueGroup in PueCableGroups)
            {
                canalVolume.PueCableGroups.Add((int)pueGroup);
            }
            canalVolume.VolumeSize = VolumeSize;
            canalVolume.GroomingType = GroomingType;
        }

        /// <summary>
        /// A parent label of A with ChildId 2 gives "A-2"; without a GroomingSpaceItem parent, the
        /// base text is used.
        /// </summary>
        public override string ToString()
        {
            var parent = Parent as GroomingSpaceItem;
            if (parent == null) return base.ToString();
            return string.Format("{0}-{1}", parent.SpaceLabel, ChildId);
        }

        #endregion
    }
}
