/*
 * Models one cable-carrying space as a tree node: a rectangular tray, a circular tube, a linear
 * run, or an EMPTY placeholder for cables with no space. Its partition volumes are
 * GroomingVolumeItem children, which derive from this class and take their dimensions from the
 * parent. A grooming pass calls ResetCables, then AddCables, which checks free area against the
 * allowed fill and any count cap, then FinalizeGrooming, which rolls the volumes' used area up
 * into the space. AddCableItem and AddNewVolume assign PUE cable groups to volumes and keep the
 * caller's ScsCanalVolume list in step, while AddVolume rebuilds volumes from such records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using Galmeria.Reflection;
using Galmeria.Platform;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.SCS.CableGrooming;
using Galmeria.CAE;
using Images = Galmeria.ObjectLib.WireCommon.Images;

namespace Galmeria.SCS
{
    public class GroomingSpaceItem : ItemComposite
    {
        private bool _isRealSpaceItem;

        [Property(Visible = false)]
        public bool IsRealSpaceItem
        {
            get { return _isRealSpaceItem; }
            set { _isRealSpaceItem = value; }
        }
        #region Конструкторы
        public GroomingSpaceItem(GroomingSpaceTypeEnum spaceType)
        {
            // Only the EMPTY placeholder gets a red caption here; other spaces get their text
            // later through SpaceName.
            if (spaceType == GroomingSpaceTypeEnum.EMPTY)
            {
                this.TextColor = CwColors.Red;
                this.Text = "Без места";
            }
            _spaceType = spaceType;
            IsCategorized = true;
        }
        #endregion
        #region Данные, заполняемы на этапе распределения
        public void ResetCables()
        {
            // Clears the counts and the cable children before a new distribution. Volume children
            // stay in place, and ResetCables is called on each of them too.
            ActualCablesCount = 0;
            UsedSpace = 0;
            List<GroomingCableItem> children = GetChildren<GroomingCableItem>();
            foreach (GroomingCableItem child in children)
            {
                Children.Remove(child);
            }
            var volumes = GetChildren<GroomingVolumeItem>();
            foreach (var volume in volumes)
            {
                volume.ResetCables();
            }
        }
        private GroomingSpaceTypeEnum _spaceType = GroomingSpaceTypeEnum.EMPTY;

        [Property(Visible = false)]
        public GroomingSpaceTypeEnum SpaceType
        {
            get { return _spaceType; }
            set { _spaceType = value; }
        }

        public override Enum Image
        {
            get
            {
                // Space types with no case fall back to the same image as EMPTY.
                Images image = Images.Erase;
                switch (SpaceType)
                {
                    case GroomingSpaceTypeEnum.EMPTY:
                        image = Images.Erase;
                        break;
                    case GroomingSpaceTypeEnum.RECT:
                        image = Images.GcSystemGutter;
                        break;
                    case GroomingSpaceTypeEnum.CIRCLE:
                        image = Images.Tube;
                        break;
                    case GroomingSpaceTypeEnum.LINEAR:
                        image = Images.GcKnotPlain;
                        break;
                    default:
                        break;
                }
                return image;
            }
        }

        private string _spaceName;

        [PropertyOrder(100)]
        [Property(Text = "Обозначение", Category = "1. Общие свойства", ReadOnly = true)]
        public virtual string SpaceName
        {
            get { return _spaceName; }
            set
            {
                // The name doubles as the node's display text.
                _spaceName = value;
                Text = value;
            }
        }

        public string PlainName { get; set; }

        private CableGroomingTypeEnum _cableGroomingType = CableGroomingTypeEnum.MULTI_LAYER;
        [PropertyOrder(101)]
        [DynamicPropertyFilter("ShowGroomingType", "True")]
        [Property(Text = "Тип укладки кабеля", Category = "1. Общие свойства")]
        public CableGroomingTypeEnum GroomingType
        {
            get
            {
                // The stored value is adjusted by space type. A linear run never reports
                // MULTI_LAYER (it becomes SINGLE_LAYER_WITHOUT_SPACE), and a circular tube always
                // reports MULTI_LAYER. As a result, GetCableSpace gets a combination it handles
                // for each listed grooming type.
                if (SpaceType == GroomingSpaceTypeEnum.LINEAR && _cableGroomingType == CableGroomingTypeEnum.MULTI_LAYER)
                    return CableGroomingTypeEnum.SINGLE_LAYER_WITHOUT_SPACE;
                else
                    if (SpaceType == GroomingSpaceTypeEnum.CIRCLE)
                        return CableGroomingTypeEnum.MULTI_LAYER;
                    else
                return _cableGroomingType; 
            }
            set
            {
                _cableGroomingType = value;
                OnImageChanged();
            }
        }

        private bool _isHavePartitions = true;
        [DynamicPropertyFilter("IsRealSpaceItem", "True")]
        [PropertyOrder(102)]
        [Property(Text = "Наличие перегородок между объемами", Category = "1. Общие свойства")]
        public bool IsHavePartitions
        {
            get { return _isHavePartitions; }
            set { _isHavePartitions = value; }
        }
        private string _spaceLabel = string.Empty;
        public virtual string SpaceLabel
        {
            get { return _spaceLabel; }
            set { _spaceLabel = value; }
        }
        public double SpaceS
        {
            get
            {
                // Capacity in mm^2: a 100 by 50 rectangle gives 5000 and a 40 mm tube about
                // 1256.6. A linear run uses its width alone, so its fill is a share of width.
                switch (SpaceType)
                {
                    case GroomingSpaceTypeEnum.RECT:
                        return W*H;
                    case GroomingSpaceTypeEnum.CIRCLE:
                        return Math.PI*D*D/4;
                    case GroomingSpaceTypeEnum.LINEAR:
                        return W;
                    case GroomingSpaceTypeEnum.EMPTY:
                        return 0;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        [DynamicPropertyFilter("SpaceType", new[] { "RECT", "LINEAR", "CIRCLE" })]
        [Property(Text = "Полный объем, мм^2", Category = "2. Заполнение", ReadOnly = true)]
        [PropertyOrder(101)]
        public double SpaceSPrp
        {
            get
            {
                // Rounded to two places for display only; all calculations use SpaceS.
                return Math.Round(SpaceS, 2);
            }
        }
        public double UsedSpace { get; set; }

        [PropertyOrder(102)]
        [Property(Text = "Используемый объем, мм^2", Category = "2. Заполнение", ReadOnly = true)]
        public double UsedSpacePrp
        {
            get
            {
                return Math.Round(UsedSpace, 2);
            }
        }
        [PropertyOrder(103)]
        [Property(Text = "Фактическое заполнение, %", Category = "2. Заполнение", ReadOnly = true)]
        public double FillCoef
        {
            get
            {
                // Percentage of capacity in use; for example, 1500 used of 5000 gives 30. A space
                // with no capacity reports 0 instead of dividing by zero.
                if (SpaceS > 0)
                    return Math.Round((UsedSpace / SpaceS * 100d), 0);
                else
                    return 0;
            }
        }
        private double _maxSpace = 100;
        [PropertyOrder(104)]
        [Property(Text = "Допустимое заполнение, %", Category = "2. Заполнение", ReadOnly = true)]
        public double MaxSpace
        {
            get
            {
                // Values outside 0..100 are both stored and read as 0, so such a space offers no
                // free area.
                if (_maxSpace < 0)
                    return 0;
                if (_maxSpace > 100)
                    return 0;
                return _maxSpace;
            }
            set
            {
                if (value < 0 || value > 100)
                {
                    _maxSpace = 0;
                }
                else
                {
                    _maxSpace = value;
                }
            }
        }

        [PropertyOrder(100)]
        [Property(Text = "Ширина", Category = "3. Габариты", ReadOnly = true)]
        [DynamicPropertyFilter("SpaceType", new[] { "RECT", "LINEAR" })]
        public double W
        {
            get
            {
                // A volume's width is its percentage share of the parent's width; for example, a
                // parent of 200 with VolumeSize 25 gives 50. Height and diameter below are
                // inherited unchanged.
                if (this is GroomingVolumeItem)
                {
                    return ((GroomingSpaceItem)((GroomingVolumeItem)this).Parent).W * VolumeSize / 100;
                }
                else
                    return _w;
            }
            set
            {
                _w = value;
            }
        }

        public virtual double VolumeSize
        {
            get
            {
                // The base size is always the full 100 percent and assignments are ignored; the
                // member is virtual so a derived type can supply its own value.
                return 100;
            }
            set
            {
            }
        }

        [PropertyOrder(101)]
        [Property(Text = "Высота", Category = "3. Габариты", ReadOnly = true)]
        [DynamicPropertyFilter("SpaceType", new[] { "RECT" })]
        public double H
        {
            get
            {
                if (this is GroomingVolumeItem)
                {
                    return ((GroomingSpaceItem)((GroomingVolumeItem)this).Parent).H;
                }
                else
                    return _h;
            }
            set
            {
                _h = value;
            }
        }
        [Property(Text = "Диаметр", Category = "3. Габариты", ReadOnly = true)]
        [PropertyOrder(100)]
        [DynamicPropertyFilter("SpaceType", new[] { "CIRCLE" })]
        public double D
        {
            get
            {
                if (this is GroomingVolumeItem)
                {
                    return ((GroomingSpaceItem)((GroomingVolumeItem)this).Parent).D;
                }
                else
                    return _d;
            }
            set
            {
                _d = value;
            }
        }

        [Property(Visible = false)]
        public bool ShowGroomingType
        {
                get
                {
                    // Drives the DynamicPropertyFilter on GroomingType, so the grooming type is
                    // shown only in the Power application.
                    return Galmeria.CAE.CaeApplication.ApplicationType==Galmeria.Studio.ApplicationTypeEnum.Power;
                }
        }

        private double _w;
        private double _h;
        private double _d;
        public double FreeSpace
        {
            get
            {
                // Area still allowed, e.g. a capacity of 5000 at 40 percent with 1500 used leaves
                // 500.
                return SpaceS*MaxSpace/100 - UsedSpace;
            }
        }

        protected virtual double GetCableSpace(double diameter)
        {
            // Area charged per cable. MULTI_LAYER takes the diameter squared. The single-layer
            // types take diameter times the full height of a rectangle, or the diameter alone on a
            // linear run, and SINGLE_LAYER_SAME_DIAMETER doubles that. For d 10 and H 50 this
            // gives 100, 500 and 1000. A single-layer type on any other space type, or any
            // unlisted type, reaches the throw.
            switch (GroomingType)
            {
                case CableGroomingTypeEnum.SINGLE_LAYER_SAME_DIAMETER:
                    switch (SpaceType)
                    {
                        case GroomingSpaceTypeEnum.RECT: return 2*diameter*H;
                        case GroomingSpaceTypeEnum.LINEAR: return 2*diameter;
                    }
                    break;
                case CableGroomingTypeEnum.SINGLE_LAYER_WITHOUT_SPACE:
                    switch (SpaceType)
                    {
                        case GroomingSpaceTypeEnum.RECT: return diameter*H;
                        case GroomingSpaceTypeEnum.LINEAR: return diameter;
                    }
                    break;
                case CableGroomingTypeEnum.MULTI_LAYER:
                    return diameter*diameter;
            }
            throw new Exception("Неизвестный тип укладки кабеля");
        }

        private int _restrictCablesCount;
        private int _actualCablesCount;

        public int RestrictCablesCount
        {
            get { return _restrictCablesCount; }
            set { _restrictCablesCount = value; }
        }

        public int ActualCablesCount
        {
            get { return _actualCablesCount; }
            set { _actualCablesCount = value; }
        }

        protected virtual int GetAllowedCableNumber(double diameter)
        {
            // A zero or negative diameter is treated as 1 before pricing.
            if (diameter <= 0)
                diameter = 1;
            var cableSpace = GetCableSpace(diameter);
            // Number of cables that fit by area, truncated; for example, 500 free with a
            // multi-layer d of 10 charging 100 each lets 5 fit.
            int fittingCount = (int)(FreeSpace / cableSpace);
            // A cap of zero or less means no count limit. Otherwise the result is the smaller of
            // what fits and the remaining slots; for example, a cap of 12 with 10 placed and 5
            // fitting gives 2.
            if (RestrictCablesCount <= 0)
                return fittingCount;
            int freeSlots = RestrictCablesCount - ActualCablesCount;
            if (freeSlots <= 0)
                return 0;
            if (fittingCount > freeSlots)
                return freeSlots;
            return fittingCount;
        }

        public int AddCables(ScsSegmentCable cable, int cableCount, string groupName)
        {
            // Real spaces are limited by capacity, while the EMPTY placeholder accepts everything.
            // The return value is the number of cables still unplaced, so a caller can offer the
            // rest to another space.
            switch (SpaceType)
            {
                case GroomingSpaceTypeEnum.RECT:
                case GroomingSpaceTypeEnum.CIRCLE:
                case GroomingSpaceTypeEnum.LINEAR:
                    return AddCablesVolume(cable, cableCount, groupName);
                case GroomingSpaceTypeEnum.EMPTY:
                    return AddCablesEmpty(cable, cableCount, groupName);
                default:
                    return 0;
            }
        }


        public int AddCablesVolume(ScsSegmentCable cable, int cableCount, string groupName)
        {
            // When no cable fits, nothing is placed and the whole count comes back as leftover.
            // Otherwise one GroomingCableItem is added for the part that fits, with the group name
            // as its category.
            if (cableCount <= 0) return 0;
            var allowedCableNumber = GetAllowedCableNumber(cable.Db.Diameter);
            if (allowedCableNumber == 0)
                return cableCount;
            var cableCountInVolume = cableCount;
            if (allowedCableNumber < cableCount)
                cableCountInVolume = allowedCableNumber;
            ActualCablesCount += cableCountInVolume;
            GroomingCableItem item = new GroomingCableItem();
            item.CableCount = cableCountInVolume;
            item.Cable = cable;
            item.Category = groupName;
            Children.Add(item);
            // Worked case: 8 cables with 5 allowed adds an item of 5, charges 5 times the
            // per-cable area, and returns 3.
            UsedSpace += GetCableSpace(cable.Db.Diameter)*cableCountInVolume;
            return cableCount - cableCountInVolume;
        }

        public int AddCablesEmpty(ScsSegmentCable cable, int cableCount, string groupName)
        {
            // There is no capacity or cap check here: every cable is recorded and charged its
            // diameter squared regardless of GroomingType, so nothing is left over.
            GroomingCableItem item = new GroomingCableItem();
            item.CableCount = cableCount;
            item.Cable = cable;
            item.Category = groupName;
            Children.Add(item);
            UsedSpace += cable.Db.Diameter*cable.Db.Diameter*cableCount;
            return 0;
        }
        public GroomingVolumeItem GetVolumeByPue(PueCableGroupEnum pueGroup)
        {
            // Returns the first volume whose PUE group list contains the group, or null.
            foreach (var child in GetChildren<GroomingVolumeItem>())
            {
                if (child.PueCableGroups.Contains(pueGroup))
                {
                    return child;
                }
            }
            return null;
        }

        public GroomingVolumeItem GetVolumeById(int id)
        {
            // Matches the stable Id, not the sequential ChildId.
            foreach (var child in GetChildren<GroomingVolumeItem>())
            {
                if (child.Id == id)
                {
                    return child;
                }
            }
            return null;
        }

        public virtual void AddCableItem(IItem item, List<ScsCanalVolume> canalVolumes)
        {

            // A cable group item is assigned to the first volume unless some volume already
            // carries its PUE group. If the space has no volume yet, one is created and its record
            // is added to canalVolumes.
            var CableGroupI = item as GroomingCableGroupItem;
            if (CableGroupI != null)
            {
                if (GetVolumeByPue(CableGroupI.PueCableGroup) != null)
                {
                    return;
                }
                var volumes = GetChildren<GroomingVolumeItem>();
                GroomingVolumeItem volume;
                if (volumes.Count == 0)
                {
                    volume = AddNewVolume(canalVolumes);
                }
                else
                {
                    volume = volumes[0];
                }
                if (volume != null)
                {
                    volume.PueCableGroups.Add(CableGroupI.PueCableGroup);
                }
            }
            var CableI = item as CbTreeCableItem;
            if (CableI != null)
            {
                // The volume label is set before the method check, so a cable gets it even when
                // volume assignment is skipped.
                CableI.VolumeLabel = SpaceLabel;
                //В первом методе разбиения элементы фиксируются на этапе разбора, поэтому деля их, нельзя делить кабели - ошибка пало в задаче 113365
                //поэтому отключена раскладка кабелей по объемам.
                if ((MainParent as GroomingItem).GroomingMethod == GroomingMethodEnum.NOT_SET) return;
                // Uses the same assignment rule as for groups, keyed by the cable's own PUE group.
                GroomingVolumeItem volume = GetVolumeByPue(CableI.PueCableGroup);
                if (volume != null) return;
                var volumes = GetChildren<GroomingVolumeItem>();
                GroomingVolumeItem volume2;
                if (volumes.Count == 0)
                {
                    volume2 = AddNewVolume(canalVolumes);
                }
                else
                {
                    volume2 = volumes[0];
                }
                if (volume2 != null)
                {
                    volume2.PueCableGroups.Add(CableI.PueCableGroup);
                }
            }
        }

        private int GetFreeId()
        {
            // Returns the smallest positive id not used by a volume child; for example, ids 1, 2
            // and 4 give 3. A space with no children at all gets 1.
            if (Children.Count == 0) return 1;
            List<int> ids = new List<int>();
            foreach (GroomingVolumeItem child in GetChildren<GroomingVolumeItem>())
            {
                ids.Add(child.Id);
            }
            int id = 1;
            while (true)
            {
                if (!ids.Contains(id))
                {
                    return id;
                }
                id++;
            }
        }
        internal void UpdateChildId()
        {
            // Renumbers ChildId from 1 to n in child order. This is separate from Id, which keeps
            // any gaps.
            int id = 1;
            foreach (GroomingVolumeItem child in GetChildren<GroomingVolumeItem>())
            {
                child.ChildId = id;
                id++;
            }
        }
        public GroomingVolumeItem AddNewVolume(List<ScsCanalVolume> canalVolumes)
        {
            GroomingVolumeItem volume = new GroomingVolumeItem(SpaceType);
            // The volume is attached before its Id is picked, and it takes this space's label. A
            // fresh ScsCanalVolume is then passed to SaveData and appended to the caller's list,
            // so the stored records follow the tree.
            Children.Add(volume);
            volume.SpaceLabel = SpaceLabel;
            volume.Id = GetFreeId();
            volume.VolumeSize = 100;
            UpdateChildId();
            var canal = new ScsCanalVolume();
            volume.SaveData(canal);
            canalVolumes.Add(canal);
            return volume;
        }

        public void AddVolume(ScsCanalVolume volume)
        {
            // The reverse of AddNewVolume: rebuilds a volume from a stored record, keeping its Id,
            // size, label, grooming type and PUE groups (stored as integers and cast back).
            // ChildId is not renumbered here, and canalVolumes is left untouched.
            GroomingVolumeItem vol = new GroomingVolumeItem(SpaceType);
            Children.Add(vol);
            vol.Id = volume.Id;
            vol.VolumeSize = volume.VolumeSize;
            vol.SpaceLabel = volume.Label;
            vol.GroomingType = volume.GroomingType;
            foreach (int cg in volume.PueCableGroups)
            {
                vol.PueCableGroups.Add((PueCableGroupEnum)cg);
            }
        }

        public void FinalizeGrooming()
        {
            // Works depth first: each child space finalizes before its UsedSpace is added, so
            // nested volumes roll up. The sum is added onto the current value, which ResetCables
            // sets back to zero before a new pass.
            var volumes = GetChildren<GroomingSpaceItem>();
            foreach (var volume in volumes)
            {
                volume.FinalizeGrooming();
                UsedSpace += volume.UsedSpace;
            }
            OnTextChanged();
        }

        public override string ToString()
        {
            return SpaceLabel;
        }

        internal List<GroomingCableItem> GetSpaceCables()
        {
            // Collects cables depth first: every child space's cables come first, then those
            // placed directly here.
            List<GroomingCableItem> cables = new List<GroomingCableItem>();
            foreach (var volume in GetChildren<GroomingSpaceItem>())
            {
                cables.AddRange(volume.GetSpaceCables());
            }
            cables.AddRange(GetChildren<GroomingCableItem>());
            return cables;
        }
        #endregion
    }
}
